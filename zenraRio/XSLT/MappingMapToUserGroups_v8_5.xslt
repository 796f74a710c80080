<?xml version="1.0" encoding="utf-8"?>
<!-- UserGroups.xml step: the file takes the current shape at each step (see MappingMapToUserGroups_v10_0.xslt). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="MappingMapToUserGroups_v10_0.xslt" />
</xsl:stylesheet>
