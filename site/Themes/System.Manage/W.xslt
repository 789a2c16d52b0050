<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'欢迎'"/>
  <xsl:template match="Page" mode="body">
    <p>欢迎, <xsl:value-of select="AdminInfo/@UserName"/>. <a href="Frame.aspx" target="_top">管理框架</a> | <a href="Default.aspx">统计</a></p>
  </xsl:template>
</xsl:stylesheet>
