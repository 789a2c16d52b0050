<?xml version="1.0" encoding="utf-8"?>
<!-- Registration form; the code field shows unless the settings turn the registration code off. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title">Register</xsl:template>
  <xsl:template name="main">
    <h2>Register</h2>
    <form method="post" action="/User/Register.aspx">
      <input type="hidden" name="__VIEWSTATE" value=""/>
      <p>User name <input name="UserName"/></p>
      <p>Nickname <input name="Nickname"/></p>
      <p>E-mail <input name="Email"/></p>
      <p>Password <input type="password" name="Password"/></p>
      <p>Repeat password <input type="password" name="RePassword"/></p>
      <p>Sex <select name="Sex"><xsl:call-template name="opts"><xsl:with-param name="l" select="'Secrecy Male Female'"/></xsl:call-template></select></p>
      <xsl:if test="not($site/IsRegValidate = 'false')">
        <p>Code <input name="ValidCode" size="4"/> <img src="/ValidCode.aspx" alt="code"/></p>
      </xsl:if>
      <p><input type="submit" value="Register"/></p>
    </form>
  </xsl:template>
</xsl:stylesheet>
