<?xml version="1.0" encoding="utf-8"?>
<!-- UserGroups.xml: copies the file and gives each Group what the program reads: Active, UserName,
     Theme, Systems, and Keys with its six filters in the order they are read (title keywords,
     favorites, vertical, release, players, genre keywords). A missing filter lets every game
     through. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()" />
    </xsl:copy>
  </xsl:template>

  <xsl:template name="key">
    <xsl:param name="name" />
    <xsl:param name="default" />
    <xsl:choose>
      <xsl:when test="Keys/Key[@name = $name]">
        <xsl:apply-templates select="Keys/Key[@name = $name][1]" />
      </xsl:when>
      <xsl:otherwise>
        <!-- An empty value writes nothing: an empty text would be saved as a line break. -->
        <Key name="{$name}" operator="="><xsl:if test="string($default)"><xsl:value-of select="$default" /></xsl:if></Key>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="/*/Group">
    <Group>
      <xsl:apply-templates select="@*" />
      <Active><xsl:value-of select="Active" /><xsl:if test="not(Active)">False</xsl:if></Active>
      <UserName><xsl:if test="string(UserName)"><xsl:value-of select="UserName" /></xsl:if></UserName>
      <Theme><xsl:value-of select="Theme" /><xsl:if test="not(Theme)">Base</xsl:if></Theme>
      <Systems>
        <xsl:apply-templates select="Systems/System" />
      </Systems>
      <Keys>
        <xsl:call-template name="key"><xsl:with-param name="name">Title</xsl:with-param></xsl:call-template>
        <xsl:call-template name="key"><xsl:with-param name="name">Favorite</xsl:with-param><xsl:with-param name="default">False</xsl:with-param></xsl:call-template>
        <xsl:call-template name="key"><xsl:with-param name="name">Vertical</xsl:with-param><xsl:with-param name="default">False</xsl:with-param></xsl:call-template>
        <xsl:call-template name="key"><xsl:with-param name="name">Release</xsl:with-param></xsl:call-template>
        <xsl:call-template name="key"><xsl:with-param name="name">Players</xsl:with-param><xsl:with-param name="default">0</xsl:with-param></xsl:call-template>
        <xsl:call-template name="key"><xsl:with-param name="name">Genre</xsl:with-param></xsl:call-template>
      </Keys>
      <xsl:apply-templates select="*[not(contains('|Active|UserName|Theme|Systems|Keys|', concat('|', local-name(), '|')))]" />
    </Group>
  </xsl:template>

  <xsl:template match="Key[not(@operator)]">
    <Key operator="=">
      <xsl:apply-templates select="@*|node()" />
    </Key>
  </xsl:template>
</xsl:stylesheet>
