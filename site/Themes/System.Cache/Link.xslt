<?xml version="1.0" encoding="utf-8"?>
<!-- Links for the front sidebar: Cache/Links.xml -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:template match="/">
    <Links>
      <xsl:for-each select="Cache/Collection/Link">
        <xsl:sort select="@Orders" data-type="number"/>
        <Link Id="{@Id}" Name="{@Name}" Title="{@Title}" Url="{@Url}" LogoUrl="{@LogoUrl}"/>
      </xsl:for-each>
    </Links>
  </xsl:template>
</xsl:stylesheet>
