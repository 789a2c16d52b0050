<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'管理登录'"/>
  <xsl:template match="Page" mode="body">
    <form method="post" action="/Manage/Login.aspx">
      <input type="hidden" name="__VIEWSTATE" value=""/>
      <table>
        <tr><th>用户名</th><td><input name="UserName"/></td></tr>
        <tr><th>密码</th><td><input type="password" name="Password"/></td></tr>
        <tr><th>验证码</th><td><input name="verifyCode_adminLogin" size="4" maxlength="4"/>&#160;<img src="/ValidCode.aspx" alt=""/></td></tr>
      </table>
      <input type="submit" value="登录"/>
    </form>
  </xsl:template>
</xsl:stylesheet>
