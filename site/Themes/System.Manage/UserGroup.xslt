<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'会员组'"/>
  <xsl:template match="Page" mode="body">
    <p><a href="UserGroup.aspx">列表</a> | <a href="?Action=Update">新增会员组</a></p>
    <table>
      <tr><th>Id</th><th>名称</th><th>头衔</th><th>上级</th><th>角色</th><th>贡献值</th><th>排序</th><th/></tr>
      <xsl:for-each select="$groups">
        <tr><td><xsl:value-of select="@Id"/></td><td><xsl:value-of select="@Name"/></td><td><xsl:value-of select="@Title"/></td><td><xsl:value-of select="$groups[@Id = current()/@ParentId]/@Title"/></td><td><xsl:value-of select="$roles[@Id = current()/@RoleId]/@Name"/></td><td><xsl:value-of select="@Dedication"/></td><td><xsl:value-of select="@Orders"/></td>
          <td><a href="?Action=Update&amp;Id={@Id}">编辑</a> | <a href="?Action=Delete&amp;Id={@Id}">删除</a></td></tr>
      </xsl:for-each>
    </table>
    <xsl:if test="contains($q, '&amp;Action=Update&amp;')">
      <xsl:call-template name="form">
        <xsl:with-param name="rows">
          <tr><th>上级组</th><td><select name="ParentId"><option value="0">(无)</option><xsl:apply-templates select="$groups" mode="o"><xsl:with-param name="v" select="UserGroup/@ParentId"/></xsl:apply-templates></select></td></tr>
          <xsl:call-template name="f">
            <xsl:with-param name="l" select="'Name:名称 Title:头衔 TitleImage:头衔图片 Description:描述:a Dedication:贡献值 Orders:排序'"/>
            <xsl:with-param name="s" select="UserGroup"/>
          </xsl:call-template>
          <tr><th>角色</th><td><select name="RoleId"><xsl:apply-templates select="$roles" mode="o"><xsl:with-param name="v" select="UserGroup/@RoleId"/></xsl:apply-templates></select></td></tr>
        </xsl:with-param>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
