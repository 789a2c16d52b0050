<?xml version="1.0" encoding="utf-8"?>
<!-- Post list (home and /Blog/Default.aspx); QTitle holds the search words. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title"><xsl:value-of select="$var[@Name = 'QTitle']"/></xsl:template>
  <xsl:template name="main">
    <xsl:call-template name="posts"/>
  </xsl:template>
</xsl:stylesheet>
