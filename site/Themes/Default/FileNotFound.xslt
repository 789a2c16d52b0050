<?xml version="1.0" encoding="utf-8"?>
<!-- Unknown page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:template name="title">Not found</xsl:template>
  <xsl:template name="main">
    <h2>Page not found</h2>
    <p>The page you asked for does not exist. <a href="/">Home</a></p>
  </xsl:template>
</xsl:stylesheet>
