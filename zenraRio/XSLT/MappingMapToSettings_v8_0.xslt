<?xml version="1.0" encoding="utf-8"?>
<!-- Settings.xml step: the file takes the current shape at each step (see MappingMapToSettings_v10_0.xslt). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="MappingMapToSettings_v10_0.xslt" />
</xsl:stylesheet>
