<?xml version="1.0" encoding="utf-8"?>
<!-- Login form; the code field shows unless the settings turn the login code off. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title">Login</xsl:template>
  <xsl:template name="main">
    <h2>Login</h2>
    <form method="post" action="/User/Login.aspx">
      <input type="hidden" name="__VIEWSTATE" value=""/>
      <p>User name <input name="UserName"/></p>
      <p>Password <input type="password" name="Password"/></p>
      <xsl:if test="not($site/IsLoginValidate = 'false')">
        <p>Code <input name="verifyCode_login" size="4"/> <img src="/ValidCode.aspx" alt="code"/></p>
      </xsl:if>
      <p><input type="submit" value="Login"/> | <a href="/User/Register.aspx">Register</a></p>
    </form>
  </xsl:template>
</xsl:stylesheet>
