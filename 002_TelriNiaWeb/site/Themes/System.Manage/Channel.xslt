<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'频道'"/>
  <xsl:template match="Page" mode="body">
    <table>
      <tr><th>Id</th><th>名称</th><th>标题</th><th>路径</th><th>网址</th><th>模型</th><th>状态</th><th>层级</th><th>排序</th></tr>
      <xsl:for-each select="Collection/Channel">
        <tr><td><xsl:value-of select="@Id"/></td><td><xsl:value-of select="@Name"/></td><td><xsl:value-of select="@Title"/></td><td><xsl:value-of select="@Path"/></td><td><xsl:value-of select="@Url"/></td><td><xsl:value-of select="@Model"/></td><td><xsl:value-of select="@Status"/></td><td><xsl:value-of select="@Style"/></td><td><xsl:value-of select="@Orders"/></td></tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
