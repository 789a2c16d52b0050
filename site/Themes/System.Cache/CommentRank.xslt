<?xml version="1.0" encoding="utf-8"?>
<!-- Latest comments for the front sidebar: Cache/BlogCommentLastRank.xml -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:template match="/">
    <Comments>
      <xsl:for-each select="Cache/Collection/Comment">
        <Comment Id="{@Id}" BlogId="{@BlogId}" NickName="{@NickName}" Content="{@Content}" CreateDate="{@CreateDate}"/>
      </xsl:for-each>
    </Comments>
  </xsl:template>
</xsl:stylesheet>
