<?xml version="1.0" encoding="utf-8"?>
<!-- Site name, title, front settings and navigation (fixed pages and the Auto site pages): Cache/WebSite.config -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:template match="/">
    <WebSite>
      <xsl:copy-of select="Cache/Setting/WebConfig/*[self::Name or self::Title or self::Url or self::Copyright or self::Keywords or self::Description or self::ICP or self::ICPUrl or self::IsLoginValidate or self::IsRegValidate]"/>
      <Nav>
        <a href="/Default.aspx">Home</a>
        <a href="/Blog/Tags.aspx">Tags</a>
        <a href="/Blog/TagCloud.aspx">Tag cloud</a>
        <a href="/Blog/Search.aspx">Search</a>
        <a href="/Plus/GuestBook.aspx">Guest book</a>
        <a href="/Feed.aspx">RSS</a>
        <xsl:for-each select="Cache/Collection/SitePage">
          <a href="/Site.aspx?Id={@Id}"><xsl:value-of select="@Title"/></a>
        </xsl:for-each>
      </Nav>
    </WebSite>
  </xsl:template>
</xsl:stylesheet>
