<?xml version="1.0" encoding="utf-8"?>
<!-- Search form (BlogBiz reads Title and Tag from the query string) and its results. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title">Search</xsl:template>
  <xsl:template name="main">
    <form method="get" action="/Blog/Search.aspx">
      <p>Title <input name="Title"/> Tag <input name="Tag"/> <input type="submit" value="Search"/></p>
    </form>
    <xsl:call-template name="posts"/>
  </xsl:template>
</xsl:stylesheet>
