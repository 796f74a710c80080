<?xml version="1.0" encoding="utf-8"?>
<!-- UserSystems.xml: copies the file and gives each System every attribute and child the program
     reads. Missing ones get the InstallFiles defaults (inactive, no paths, Base theme, no
     prelaunch application); a System without a guid takes its name as guid. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()" />
    </xsl:copy>
  </xsl:template>

  <xsl:template name="child">
    <xsl:param name="name" />
    <xsl:param name="default" />
    <xsl:choose>
      <xsl:when test="*[local-name() = $name]">
        <xsl:apply-templates select="*[local-name() = $name][1]" />
      </xsl:when>
      <xsl:otherwise>
        <!-- An empty default writes nothing: an empty text would be saved as a line break. -->
        <xsl:element name="{$name}">
          <xsl:if test="string($default)"><xsl:value-of select="$default" /></xsl:if>
        </xsl:element>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="/*/System">
    <System>
      <xsl:if test="not(@guid)">
        <xsl:attribute name="guid"><xsl:value-of select="@name" /></xsl:attribute>
      </xsl:if>
      <xsl:if test="not(@username)">
        <xsl:attribute name="username"><xsl:value-of select="@name" /></xsl:attribute>
      </xsl:if>
      <xsl:apply-templates select="@*" />
      <xsl:call-template name="child"><xsl:with-param name="name">Active</xsl:with-param><xsl:with-param name="default">False</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">Emulator</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">RomPath</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">SnapPath</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">VidPath</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">CoverPath</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">LogoPath</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">ArtPath</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">MediaPath</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">Script</xsl:with-param><xsl:with-param name="default">False</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">Database</xsl:with-param><xsl:with-param name="default">False</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">Theme</xsl:with-param><xsl:with-param name="default">Base</xsl:with-param></xsl:call-template>
      <xsl:choose>
        <xsl:when test="Prelaunch">
          <xsl:apply-templates select="Prelaunch[1]" />
        </xsl:when>
        <xsl:otherwise>
          <Prelaunch enable="False"><Data app="" cmd="" state="0" /></Prelaunch>
        </xsl:otherwise>
      </xsl:choose>
      <xsl:apply-templates select="*[not(contains('|Active|Emulator|RomPath|SnapPath|VidPath|CoverPath|LogoPath|ArtPath|MediaPath|Script|Database|Theme|Prelaunch|', concat('|', local-name(), '|')))]" />
    </System>
  </xsl:template>

  <xsl:template match="/*/System/Prelaunch">
    <Prelaunch>
      <xsl:if test="not(@enable)">
        <xsl:attribute name="enable">False</xsl:attribute>
      </xsl:if>
      <xsl:apply-templates select="@*" />
      <xsl:if test="not(Data)">
        <Data app="" cmd="" state="0" />
      </xsl:if>
      <xsl:apply-templates select="node()" />
    </Prelaunch>
  </xsl:template>

  <xsl:template match="/*/System/Prelaunch/Data">
    <Data>
      <xsl:if test="not(@app)"><xsl:attribute name="app" /></xsl:if>
      <xsl:if test="not(@cmd)"><xsl:attribute name="cmd" /></xsl:if>
      <xsl:if test="not(@state)"><xsl:attribute name="state">0</xsl:attribute></xsl:if>
      <xsl:apply-templates select="@*|node()" />
    </Data>
  </xsl:template>
</xsl:stylesheet>
