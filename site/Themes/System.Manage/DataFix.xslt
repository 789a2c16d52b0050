<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'数据校准'"/>
  <xsl:template match="Page" mode="body">
    <xsl:apply-templates select="Statistic"/>
    <p><a href="?Action=BatchUpdate">重新统计会员、文章和评论</a></p>
  </xsl:template>
</xsl:stylesheet>
