<?xml version="1.0" encoding="utf-8"?>
<!-- Unhandled error. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:template name="title">Error</xsl:template>
  <xsl:template name="main">
    <h2>Error</h2>
    <p>The server could not complete the request. <a href="/">Home</a></p>
  </xsl:template>
</xsl:stylesheet>
