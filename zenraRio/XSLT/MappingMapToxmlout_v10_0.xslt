<?xml version="1.0" encoding="utf-8"?>
<!-- xmlout.xml (a system's game database): copies the file under its dbase root and gives each game
     what the program reads: @name and description kept, @emuselected (Default), @cloneof, @hidden
     (False), and release, vertical (False), overview, genre and players. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()" />
    </xsl:copy>
  </xsl:template>

  <xsl:template name="child">
    <xsl:param name="name" />
    <xsl:param name="default" />
    <xsl:variable name="value">
      <xsl:value-of select="*[local-name() = $name]" />
      <xsl:if test="not(*[local-name() = $name])"><xsl:value-of select="$default" /></xsl:if>
    </xsl:variable>
    <!-- An empty value writes nothing: an empty text would be saved as a line break. -->
    <xsl:element name="{$name}">
      <xsl:if test="string($value)"><xsl:value-of select="$value" /></xsl:if>
    </xsl:element>
  </xsl:template>

  <xsl:template match="/*">
    <dbase>
      <xsl:apply-templates select="@*|node()" />
    </dbase>
  </xsl:template>

  <xsl:template match="/*/game">
    <game>
      <xsl:if test="not(@emuselected)"><xsl:attribute name="emuselected">Default</xsl:attribute></xsl:if>
      <xsl:if test="not(@cloneof)"><xsl:attribute name="cloneof" /></xsl:if>
      <xsl:if test="not(@hidden)"><xsl:attribute name="hidden">False</xsl:attribute></xsl:if>
      <xsl:apply-templates select="@*" />
      <xsl:call-template name="child"><xsl:with-param name="name">description</xsl:with-param><xsl:with-param name="default" select="@name" /></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">release</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">vertical</xsl:with-param><xsl:with-param name="default">False</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">overview</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">genre</xsl:with-param></xsl:call-template>
      <xsl:call-template name="child"><xsl:with-param name="name">players</xsl:with-param></xsl:call-template>
      <xsl:apply-templates select="*[not(contains('|description|release|vertical|overview|genre|players|', concat('|', local-name(), '|')))]" />
    </game>
  </xsl:template>
</xsl:stylesheet>
