<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'会员'"/>
  <xsl:template match="Page" mode="body">
    <xsl:call-template name="sf"><xsl:with-param name="l" select="'UserName:用户名 Email:邮箱 Nickname:昵称'"/></xsl:call-template>
    <form method="get" action="User.aspx">
      <table>
        <xsl:call-template name="f"><xsl:with-param name="l" select="'Id:编号 Logins:登录次数 TodayLoginErrors:今日登录错误 RegTime:注册时间 LastLoginTime:最后登录'"/></xsl:call-template>
        <tr><th>会员组</th><td><select name="GroupId"><option value=""/><xsl:apply-templates select="$groups" mode="o"/></select></td></tr>
        <tr><th>性别</th><td><select name="Sex"><option value=""/><xsl:call-template name="e"><xsl:with-param name="l" select="'Female:女 Male:男 Secrecy:保密'"/></xsl:call-template></select></td></tr>
        <tr><th>状态</th><td><select name="Status"><option value=""/><xsl:call-template name="e"><xsl:with-param name="l" select="'Default:正常 Locked:锁定 Deleted:删除'"/></xsl:call-template></select></td></tr>
      </table>
      <input type="submit" value="筛选"/>
    </form>
    <table>
      <tr><th>Id</th><th>用户名</th><th>昵称</th><th>邮箱</th><th>会员组</th><th>角色</th><th>状态</th><th>登录</th><th>注册时间</th><th>最后登录</th><th/></tr>
      <xsl:for-each select="Collection[@Type='UserAccount']/UserAccount">
        <tr><td><xsl:value-of select="@Id"/></td><td><xsl:value-of select="@UserName"/></td><td><xsl:value-of select="@Nickname"/></td><td><xsl:value-of select="@Email"/></td>
          <xsl:call-template name="group"><xsl:with-param name="id" select="@GroupId"/></xsl:call-template>
          <td><xsl:value-of select="@Status"/></td><td><xsl:value-of select="@Logins"/></td><td><xsl:value-of select="@RegTime"/></td><td><xsl:value-of select="@LastLoginTime"/></td>
          <td><a href="?Action=Edit&amp;Id={@Id}">编辑</a> | <a href="?Action=Delete&amp;Id={@Id}">删除</a></td></tr>
      </xsl:for-each>
    </table>
    <xsl:apply-templates select="Collection[@Type='UserAccount']" mode="paging"/>
  </xsl:template>
</xsl:stylesheet>
