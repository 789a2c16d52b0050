<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:c="http://cszi.com/XSL/Common/2008" exclude-result-prefixes="c">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'管理首页'"/>
  <xsl:template match="Page" mode="body">
    <p><xsl:value-of select="concat(AdminInfo/@UserName, ' ', AdminInfo/@LastLoginDate, ' ', AdminInfo/@LastIp)"/> | <a href="Frame.aspx" target="_top">管理框架</a></p>
    <xsl:apply-templates select="c:statistic()"/>
  </xsl:template>
</xsl:stylesheet>
