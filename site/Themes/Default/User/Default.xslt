<?xml version="1.0" encoding="utf-8"?>
<!-- Member home: account, group, role and log (list view); Action=Edit shows the record the Tab variable names. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title">My home</xsl:template>
  <xsl:template name="main">
    <xsl:variable name="a" select="/Page/MyAccountInfo"/>
    <xsl:variable name="tab" select="string($var[@Name = 'Tab'])"/>
    <xsl:variable name="edit" select="$var[@Name = 'Action'] = 'Edit'"/>
    <h2><xsl:value-of select="$a/@Nickname"/></h2>
    <p><a href="?Action=Edit&amp;Tab=Account">Account</a> | <a href="?Action=Edit&amp;Tab=Group">Group</a> | <a href="?Action=Edit&amp;Tab=Role">Role</a> |
      <a href="/User/Default.aspx">Log</a></p>
    <xsl:if test="not($edit) or $tab = '' or $tab = 'Account'"><xsl:apply-templates select="$a" mode="account"/></xsl:if>
    <xsl:for-each select="/Page/UserGroup[not($edit) or $tab = 'Group']">
      <p>Group: <xsl:value-of select="@Title"/> (<xsl:value-of select="@Name"/>) <xsl:value-of select="@Description"/></p>
    </xsl:for-each>
    <xsl:for-each select="/Page/UserRole[not($edit) or $tab = 'Role']">
      <p>Role: <xsl:value-of select="@Name"/> (<xsl:value-of select="@Memo"/>)</p>
    </xsl:for-each>
    <xsl:for-each select="/Page/Collection[@Type = 'UserLog']">
      <h3>Log</h3>
      <table>
        <xsl:for-each select="UserLog">
          <tr><td><xsl:value-of select="@CreateDate"/></td><td><xsl:value-of select="@EventStyle"/></td><td><xsl:value-of select="@State"/></td><td><xsl:value-of select="@IP"/></td><td><xsl:value-of select="@Memo"/></td></tr>
        </xsl:for-each>
      </table>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
