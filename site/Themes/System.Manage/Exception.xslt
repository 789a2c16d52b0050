<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'提示'"/>
  <xsl:template match="Page" mode="body">
    <p><a href="{@Path}">返回</a> | <a href="/Manage/Default.aspx">管理首页</a> | <a href="/Manage/Login.aspx" target="_top">登录</a></p>
  </xsl:template>
</xsl:stylesheet>
