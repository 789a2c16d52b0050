<?xml version="1.0" encoding="utf-8"?>
<!-- A site page; Html is the page body. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:template name="title"><xsl:value-of select="/Page/SitePage/@Title"/></xsl:template>
  <xsl:template name="main">
    <xsl:for-each select="/Page/SitePage">
      <h2><xsl:value-of select="@Title"/></h2>
      <div><xsl:value-of select="@Html" disable-output-escaping="yes"/></div>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
