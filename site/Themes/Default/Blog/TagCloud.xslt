<?xml version="1.0" encoding="utf-8"?>
<!-- Every tag, sized by its post count relative to the largest. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title">Tag cloud</xsl:template>
  <xsl:template name="main">
    <xsl:variable name="tags" select="/Page/Collection[@Type = 'Tag']/Tag"/>
    <xsl:variable name="max" select="$tags[not($tags/@Blogs &gt; @Blogs)]/@Blogs"/>
    <h2>Tag cloud</h2>
    <p><xsl:for-each select="$tags">
      <a href="/Blog/Default.aspx?Tag={@Name}" style="font-size:{100 + round(200 * @Blogs div ($max + 1))}%"><xsl:value-of select="@Name"/></a><xsl:text> </xsl:text>
    </xsl:for-each></p>
  </xsl:template>
</xsl:stylesheet>
