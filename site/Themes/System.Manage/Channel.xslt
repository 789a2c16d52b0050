<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'频道'"/>
  <xsl:template match="Page" mode="body">
    <xsl:choose>
      <xsl:when test="Channel">
        <p><a href="Channel.aspx">列表</a></p>
        <xsl:call-template name="form">
          <xsl:with-param name="rows">
            <xsl:call-template name="f">
              <xsl:with-param name="l" select="'Name:名称 Title:标题 Url:网址 Icon:图标 CreateDate:创建日期'"/>
              <xsl:with-param name="s" select="Channel"/>
            </xsl:call-template>
            <tr><th>状态</th><td><select name="Status"><xsl:call-template name="e"><xsl:with-param name="l" select="'0:Locked 1:Default 2:System 3:Abroad'"/><xsl:with-param name="v" select="substring(substring-after('Locked0Default1System2Abroad3', Channel/@Status), 1, 1)"/></xsl:call-template></select><input type="hidden" name="Id" value="{Channel/@Id}"/></td></tr>
          </xsl:with-param>
        </xsl:call-template>
      </xsl:when>
      <xsl:otherwise>
        <table>
          <tr><th>Id</th><th>名称</th><th>标题</th><th>路径</th><th>网址</th><th>模型</th><th>状态</th><th>层级</th><th>排序</th><th/></tr>
          <xsl:for-each select="Collection/Channel">
            <tr><td><xsl:value-of select="@Id"/></td><td><xsl:value-of select="@Name"/></td><td><xsl:value-of select="@Title"/></td><td><xsl:value-of select="@Path"/></td><td><xsl:value-of select="@Url"/></td><td><xsl:value-of select="@Model"/></td><td><xsl:value-of select="@Status"/></td><td><xsl:value-of select="@Style"/></td><td><xsl:value-of select="@Orders"/></td>
              <td><a href="?Action=Update&amp;Id={@Id}">编辑</a></td></tr>
          </xsl:for-each>
        </table>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
