<?xml version="1.0" encoding="utf-8"?>
<!-- Access refused. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:template name="title">No access</xsl:template>
  <xsl:template name="main">
    <h2>No access</h2>
    <p>You may not open this page. <a href="/User/Login.aspx">Login</a></p>
  </xsl:template>
</xsl:stylesheet>
