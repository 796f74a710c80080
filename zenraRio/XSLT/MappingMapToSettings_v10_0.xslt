<?xml version="1.0" encoding="utf-8"?>
<!-- Settings.xml: copies the file and gives it what the program reads: the Settings root with its
     version attribute, Languages@ui, Display and Credentials. Missing parts get the InstallFiles
     defaults; the preferences the file lacks take their defaults when they are loaded. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()" />
    </xsl:copy>
  </xsl:template>

  <xsl:template match="/Settings">
    <Settings>
      <xsl:if test="not(@version)">
        <xsl:attribute name="version">6.0</xsl:attribute>
      </xsl:if>
      <xsl:apply-templates select="@*" />
      <xsl:if test="not(Languages)">
        <Languages ui="en" />
      </xsl:if>
      <xsl:if test="not(Display)">
        <Display />
      </xsl:if>
      <xsl:if test="not(Credentials)">
        <Credentials />
      </xsl:if>
      <xsl:apply-templates select="node()" />
    </Settings>
  </xsl:template>

  <xsl:template match="/Settings/Languages[not(@ui)]">
    <Languages ui="en">
      <xsl:apply-templates select="@*|node()" />
    </Languages>
  </xsl:template>
</xsl:stylesheet>
