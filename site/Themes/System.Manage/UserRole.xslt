<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'角色'"/>
  <xsl:template match="Page" mode="body">
    <p><a href="UserRole.aspx">列表</a> | <a href="?Action=Update">新增角色</a></p>
    <table>
      <tr><th>Id</th><th>名称</th><th>说明</th><th/></tr>
      <xsl:for-each select="$roles">
        <tr><td><xsl:value-of select="@Id"/></td><td><xsl:value-of select="@Name"/></td><td><xsl:value-of select="@Memo"/></td>
          <td><a href="UserPermission.aspx?Id={@Id}">权限</a> | <a href="?Action=Update&amp;Id={@Id}">编辑</a> | <a href="?Action=Delete&amp;Id={@Id}">删除</a></td></tr>
      </xsl:for-each>
    </table>
    <xsl:if test="contains($q, '&amp;Action=Update&amp;')">
      <form method="post" action="?{@Query}">
        <input type="hidden" name="__VIEWSTATE" value=""/>
        <input type="hidden" name="Permission" value="{UserRole/@Permission}"/>
        <table>
          <xsl:call-template name="f">
            <xsl:with-param name="l" select="'Name:名称 Memo:说明:a'"/>
            <xsl:with-param name="s" select="UserRole"/>
          </xsl:call-template>
        </table>
        <input type="submit" value="保存"/>
      </form>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
