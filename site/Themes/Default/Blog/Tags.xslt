<?xml version="1.0" encoding="utf-8"?>
<!-- Every tag with its post count. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title">Tags</xsl:template>
  <xsl:template name="main">
    <h2>Tags</h2>
    <ul><xsl:for-each select="/Page/Collection[@Type = 'Tag']/Tag">
      <li><a href="/Blog/Default.aspx?Tag={@Name}"><xsl:value-of select="@Name"/></a> (<xsl:value-of select="@Blogs"/>)</li>
    </xsl:for-each></ul>
  </xsl:template>
</xsl:stylesheet>
