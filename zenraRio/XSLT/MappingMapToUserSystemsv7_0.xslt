<?xml version="1.0" encoding="utf-8"?>
<!-- UserSystems.xml step: the file takes the current shape at each step (see MappingMapToUserSystems_v8_0.xslt). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="MappingMapToUserSystems_v8_0.xslt" />
</xsl:stylesheet>
