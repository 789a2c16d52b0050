<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'自定义页面'"/>
  <xsl:template match="Page" mode="body">
    <p><a href="SitePage.aspx">列表</a> | <a href="?Action=Edit">新增页面</a> | <a href="?Action=UpdateCache">更新缓存</a></p>
    <xsl:choose>
      <xsl:when test="$Action = 'Edit'">
        <xsl:call-template name="form">
          <xsl:with-param name="rows">
            <xsl:call-template name="f">
              <xsl:with-param name="l" select="'Name:页名 Title:显示名 Url:链接 Orders:排序 Html:内容:a'"/>
              <xsl:with-param name="s" select="SitePage"/>
            </xsl:call-template>
            <tr><th>模式</th><td><select name="Mode"><xsl:call-template name="e"><xsl:with-param name="l" select="'Auto:自动导航 Manual:手动 Link:链接 Close:关闭'"/><xsl:with-param name="v" select="SitePage/@Mode"/></xsl:call-template></select></td></tr>
          </xsl:with-param>
        </xsl:call-template>
      </xsl:when>
      <xsl:otherwise>
        <table>
          <tr><th>页名</th><th>显示名</th><th>模式</th><th>排序</th><th>链接</th><th>更新</th><th/></tr>
          <xsl:for-each select="Collection[@Type='SitePage']/SitePage">
            <tr><td><a href="/Site.aspx?Name={@Name}"><xsl:value-of select="@Name"/></a></td><td><xsl:value-of select="@Title"/></td><td><xsl:value-of select="@Mode"/></td><td><xsl:value-of select="@Orders"/></td><td><xsl:value-of select="@Url"/></td><td><xsl:value-of select="@UpdateDate"/></td>
              <td><a href="?Action=Edit&amp;Id={@Id}">编辑</a> | <a href="?Action=Delete&amp;Id={@Id}">删除</a></td></tr>
          </xsl:for-each>
        </table>
        <xsl:apply-templates select="Collection[@Type='SitePage']" mode="paging"/>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
