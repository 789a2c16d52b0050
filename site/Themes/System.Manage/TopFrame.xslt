<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:template match="/">
    <xsl:text disable-output-escaping="yes">&lt;!DOCTYPE html&gt;</xsl:text>
    <html>
      <head><title>管理</title></head>
      <body>
        <b>管理中心</b>&#160;<xsl:value-of select="Page/AdminInfo/@UserName"/> |
        <a href="Default.aspx" target="main">首页</a> |
        <a href="/" target="_blank">网站</a> |
        <a href="Abandon.aspx" target="_top">退出</a>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
