<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'友情链接'"/>
  <xsl:template match="Page" mode="body">
    <xsl:variable name="channels" select="Collection[@Type='Channel']/Channel"/>
    <p><a href="Link.aspx">列表</a> | <a href="?Action=Edit">新增链接</a> | <a href="?Action=UpdateCache">更新缓存</a></p>
    <xsl:choose>
      <xsl:when test="$Action = 'Edit'">
        <xsl:call-template name="form">
          <xsl:with-param name="rows">
            <tr><th>频道</th><td><select name="ChannelId"><option value="0">(无)</option><xsl:apply-templates select="$channels" mode="o"><xsl:with-param name="v" select="Link/@ChannelId"/></xsl:apply-templates></select></td></tr>
            <xsl:call-template name="f">
              <xsl:with-param name="l" select="'Name:名称 Title:说明 Url:网址 LogoUrl:Logo地址 Orders:排序'"/>
              <xsl:with-param name="s" select="Link"/>
            </xsl:call-template>
          </xsl:with-param>
        </xsl:call-template>
      </xsl:when>
      <xsl:otherwise>
        <table>
          <tr><th>频道</th><th>名称</th><th>说明</th><th>网址</th><th>Logo</th><th>排序</th><th/></tr>
          <xsl:for-each select="Collection[@Type='Link']/Link">
            <tr><td><xsl:value-of select="$channels[@Id = current()/@ChannelId]/@Name"/></td><td><xsl:value-of select="@Name"/></td><td><xsl:value-of select="@Title"/></td><td><a href="{@Url}"><xsl:value-of select="@Url"/></a></td><td><xsl:value-of select="@LogoUrl"/></td><td><xsl:value-of select="@Orders"/></td>
              <td><a href="?Action=Edit&amp;Id={@Id}">编辑</a> | <a href="?Action=Delete&amp;Id={@Id}">删除</a></td></tr>
          </xsl:for-each>
        </table>
        <xsl:apply-templates select="Collection[@Type='Link']" mode="paging"/>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
