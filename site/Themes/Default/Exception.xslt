<?xml version="1.0" encoding="utf-8"?>
<!-- Message or error from the page code; the layout renders the Exception element (type, message, way back). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:template name="title"><xsl:value-of select="/Page/Exception/@Type"/></xsl:template>
</xsl:stylesheet>
