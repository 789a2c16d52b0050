<?xml version="1.0" encoding="utf-8"?>
<!-- Hot posts for the front sidebar: Cache/BlogHotRank.xml -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:template match="/">
    <Blogs>
      <xsl:for-each select="Cache/Collection/Blog">
        <Blog Id="{@Id}" Title="{@Title}" Hits="{@Hits}" Comments="{@Comments}" CreateDate="{@CreateDate}"/>
      </xsl:for-each>
    </Blogs>
  </xsl:template>
</xsl:stylesheet>
