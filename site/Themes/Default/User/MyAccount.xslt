<?xml version="1.0" encoding="utf-8"?>
<!-- The signed-in member. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title">My account</xsl:template>
  <xsl:template name="main">
    <h2>My account</h2>
    <xsl:apply-templates select="$user" mode="account"/>
  </xsl:template>
</xsl:stylesheet>
