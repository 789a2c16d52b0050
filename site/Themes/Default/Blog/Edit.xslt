<?xml version="1.0" encoding="utf-8"?>
<!-- New post or edit of /Page/Blog; fields as BlogBiz.Change reads them. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:c="http://cszi.com/XSL/Common/2008" exclude-result-prefixes="c">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title">Write</xsl:template>
  <xsl:template name="main">
    <xsl:variable name="b" select="/Page/Blog"/>
    <h2><xsl:choose><xsl:when test="$b">Edit: <xsl:value-of select="$b/@Title"/></xsl:when><xsl:otherwise>New post</xsl:otherwise></xsl:choose></h2>
    <xsl:for-each select="/Page/Author"><p>Author: <xsl:value-of select="@Nickname"/></p></xsl:for-each>
    <form method="post">
      <input type="hidden" name="__VIEWSTATE" value=""/>
      <p>Title <input name="Title" size="60" value="{$b/@Title}"/></p>
      <p>Category <select name="CategoryId">
        <xsl:for-each select="/Page/Collection[@Type = 'Category']/Category[@Model = 'Blog']">
          <option value="{@Id}"><xsl:if test="@Id = $b/@CategoryId"><xsl:attribute name="selected">selected</xsl:attribute></xsl:if><xsl:value-of select="c:repeatstring('&#8212;', @Depth - 1)"/><xsl:value-of select="@Name"/></option>
        </xsl:for-each>
      </select></p>
      <p>Content<br/><textarea name="Content" rows="15" cols="70"><xsl:value-of select="$b/@Content"/></textarea></p>
      <p>Summary<br/><textarea name="Summary" rows="4" cols="70"><xsl:value-of select="$b/@Summary"/></textarea></p>
      <p>Tags <input name="Tags" value="{$b/@Tags}"/> (comma-separated)</p>
      <p>Mode <select name="Mode"><xsl:call-template name="opts"><xsl:with-param name="l" select="'Public Member Private Hidden Draft'"/><xsl:with-param name="v" select="$b/@Mode"/></xsl:call-template></select>
        From <select name="From"><xsl:call-template name="opts"><xsl:with-param name="l" select="'Author Translation Other'"/><xsl:with-param name="v" select="$b/@From"/></xsl:call-template></select>
        URL <input name="FromUrl" value="{$b/@FromUrl}"/>
        Top <select name="TopLevel"><xsl:call-template name="opts"><xsl:with-param name="l" select="'Default TopLevel1 TopLevel2 TopLevel3'"/><xsl:with-param name="v" select="$b/@TopLevel"/></xsl:call-template></select></p>
      <p><label><input type="checkbox" name="IsComment" value="true"><xsl:if test="not($b) or $b/@IsComment = 'True'"><xsl:attribute name="checked">checked</xsl:attribute></xsl:if></input> comments allowed</label>
        Mood <input name="Mood" value="{$b/@Mood}"/> Weather <input name="Weather" value="{$b/@Weather}"/></p>
      <p><input type="submit" value="Save"/></p>
    </form>
  </xsl:template>
</xsl:stylesheet>
