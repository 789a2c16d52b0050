<?xml version="1.0" encoding="utf-8"?>
<!-- Member edit form: every field UserAccountBiz.Change reads. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'编辑会员'"/>
  <xsl:template match="Page" mode="body">
    <p><a href="User.aspx">会员列表</a></p>
    <xsl:for-each select="User">
      <p><xsl:value-of select="concat('Id ', @Id, ', 注册 ', @RegTime, ' ', @RegIp, ', 最后登录 ', @LastLoginTime, ' ', @LastLoginIp)"/></p>
      <xsl:call-template name="form">
        <xsl:with-param name="rows">
          <xsl:call-template name="f">
            <xsl:with-param name="l" select="'UserName:用户名 Nickname:昵称 Email:邮箱 UserPass:新密码:p Logins:登录次数 TodayLoginErrors:今日登录错误'"/>
            <xsl:with-param name="s" select="."/>
          </xsl:call-template>
          <tr><th>性别</th><td><select name="Sex"><xsl:call-template name="e"><xsl:with-param name="l" select="'Female:女 Male:男 Secrecy:保密'"/><xsl:with-param name="v" select="@Sex"/></xsl:call-template></select></td></tr>
          <tr><th>状态</th><td><select name="Status"><xsl:call-template name="e"><xsl:with-param name="l" select="'Default:正常 Locked:锁定 Deleted:删除'"/><xsl:with-param name="v" select="@Status"/></xsl:call-template></select></td></tr>
          <tr><th>会员组</th><td><select name="GroupId"><xsl:apply-templates select="$groups" mode="o"><xsl:with-param name="v" select="@GroupId"/></xsl:apply-templates></select></td></tr>
        </xsl:with-param>
      </xsl:call-template>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
