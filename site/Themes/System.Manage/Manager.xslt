<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'管理员'"/>
  <xsl:template match="Page" mode="body">
    <p><a href="Manager.aspx">列表</a> | <a href="?Action=Update">新增管理员</a></p>
    <table>
      <tr><th>Id</th><th>用户名</th><th>会员组</th><th>角色</th><th>创建</th><th>创建人</th><th>最后登录</th><th>IP</th><th>今日登录错误</th><th/></tr>
      <xsl:for-each select="Collection[@Type='AdminAccount']/AdminAccount">
        <tr><td><xsl:value-of select="@Id"/></td><td><xsl:value-of select="@UserName"/></td>
          <xsl:call-template name="group"><xsl:with-param name="id" select="@GroupId"/></xsl:call-template>
          <td><xsl:value-of select="@CreateDate"/></td><td><xsl:value-of select="@CreateUser"/></td><td><xsl:value-of select="@LastLoginDate"/></td><td><xsl:value-of select="@LastIp"/></td><td><xsl:value-of select="@TodayLoginErrors"/></td>
          <td><a href="?Action=Update&amp;Id={@Id}">编辑</a> | <a href="?Action=Delete&amp;Id={@Id}">删除</a></td></tr>
      </xsl:for-each>
    </table>
    <xsl:apply-templates select="Collection[@Type='AdminAccount']" mode="paging"/>
    <xsl:if test="contains($q, '&amp;Action=Update&amp;')">
      <xsl:call-template name="form">
        <xsl:with-param name="rows">
          <xsl:call-template name="f">
            <xsl:with-param name="l" select="'UserName:用户名 UserPass:密码:p CreateDate:创建时间'"/>
            <xsl:with-param name="s" select="AdminAccount"/>
          </xsl:call-template>
          <tr><th>会员组</th><td><select name="GroupId"><xsl:apply-templates select="$groups" mode="o"><xsl:with-param name="v" select="AdminAccount/@GroupId"/></xsl:apply-templates></select></td></tr>
        </xsl:with-param>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
