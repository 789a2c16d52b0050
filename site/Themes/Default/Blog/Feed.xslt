<?xml version="1.0" encoding="utf-8"?>
<!-- RSS 2.0 of one page of posts with their categories. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:param name="CachePath"/>
  <xsl:variable name="site" select="document(concat($CachePath, 'WebSite.config'))/WebSite"/>
  <xsl:template match="/">
    <rss version="2.0">
      <channel>
        <title><xsl:value-of select="$site/Name"/></title>
        <link><xsl:value-of select="$site/Url"/></link>
        <description><xsl:value-of select="$site/Title"/></description>
        <xsl:for-each select="Page/Collection[@Type = 'Blog']/Blog">
          <item>
            <title><xsl:value-of select="@Title"/></title>
            <link><xsl:value-of select="concat($site/Url, '/Blog/Blog.aspx?Id=', @Id)"/></link>
            <guid isPermaLink="false"><xsl:value-of select="@Id"/></guid>
            <category><xsl:value-of select="/Page/Collection[@Type = 'Category']/Category[@Id = current()/@CategoryId]/@Name"/></category>
            <description><xsl:value-of select="@Summary"/></description>
          </item>
        </xsl:for-each>
      </channel>
    </rss>
  </xsl:template>
</xsl:stylesheet>
