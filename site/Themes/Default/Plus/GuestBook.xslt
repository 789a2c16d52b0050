<?xml version="1.0" encoding="utf-8"?>
<!-- Guest book: the page only throws its message, shown by the layout. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title">Guest book</xsl:template>
  <xsl:template name="main">
    <h2>Guest book</h2>
  </xsl:template>
</xsl:stylesheet>
