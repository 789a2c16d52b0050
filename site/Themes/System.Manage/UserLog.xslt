<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'会员日志'"/>
  <xsl:template match="Page" mode="body">
    <p><a href="?Action=Delete">清除120天前的记录</a></p>
    <xsl:call-template name="sf"><xsl:with-param name="l" select="'UserName:用户名'"/></xsl:call-template>
    <form method="get" action="UserLog.aspx">
      <table>
        <xsl:call-template name="f"><xsl:with-param name="l" select="'EventId:事件编号 EventStyle:事件类型 State:状态'"/></xsl:call-template>
      </table>
      <input type="submit" value="筛选"/>
    </form>
    <table>
      <tr><th>时间</th><th>用户名</th><th>密码</th><th>事件</th><th>编号</th><th>状态</th><th>IP</th><th>说明</th></tr>
      <xsl:for-each select="Collection[@Type='UserLog']/UserLog">
        <tr><td><xsl:value-of select="@CreateDate"/></td><td><xsl:value-of select="@UserName"/></td><td><xsl:value-of select="@UserPass"/></td><td><xsl:value-of select="@EventStyle"/></td><td><xsl:value-of select="@EventId"/></td><td><xsl:value-of select="@State"/></td><td><xsl:value-of select="@IP"/></td><td><xsl:value-of select="@Memo"/></td></tr>
      </xsl:for-each>
    </table>
    <xsl:apply-templates select="Collection[@Type='UserLog']" mode="paging"/>
  </xsl:template>
</xsl:stylesheet>
