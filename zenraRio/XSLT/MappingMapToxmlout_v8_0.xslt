<?xml version="1.0" encoding="utf-8"?>
<!-- xmlout.xml step: the file takes the current shape at each step (see MappingMapToxmlout_v10_0.xslt). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="MappingMapToxmlout_v10_0.xslt" />
</xsl:stylesheet>
