<?xml version="1.0" encoding="utf-8"?>
<!-- One post, its related posts, its comments (Content is HTML from UBB) and the comment form. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:c="http://cszi.com/XSL/Common/2008" exclude-result-prefixes="c">
  <xsl:import href="../Layout.xslt"/>
  <xsl:template name="title"><xsl:value-of select="c:totitle(string(/Page/Blog/@Title))"/></xsl:template>
  <xsl:template name="main">
    <xsl:variable name="g" select="number($user/@GroupId)"/>
    <xsl:variable name="me" select="number($user/@Id)"/>
    <xsl:for-each select="/Page/Blog">
      <h2><xsl:value-of select="@Title"/></h2>
      <xsl:apply-templates select="." mode="meta"/>
      <p>Mood: <xsl:value-of select="@Mood"/>, weather: <xsl:value-of select="@Weather"/>, from: <xsl:value-of select="@From"/>
        <xsl:if test="@FromUrl != ''"> <a href="{@FromUrl}"><xsl:value-of select="@FromUrl"/></a></xsl:if></p>
      <div><xsl:value-of select="@Content" disable-output-escaping="yes"/></div>
      <p><xsl:value-of select="@Modify"/></p>
      <p>
        <xsl:if test="$me &gt; 0 and (@UserId = $me or c:has($g, 10251))"><a href="/Blog/Edit.aspx?Id={@Id}">Edit</a><xsl:text> </xsl:text></xsl:if>
        <xsl:if test="c:has($g, 10253) or ($me &gt; 0 and @UserId = $me and c:has($g, 10254))"><a href="/Blog/Edit.aspx?Action=Delete&amp;Id={@Id}">Delete</a></xsl:if>
      </p>
    </xsl:for-each>
    <xsl:if test="/Page/Collection[@Type = 'Blog']/Blog">
      <h3>Related posts</h3>
      <ul><xsl:for-each select="/Page/Collection[@Type = 'Blog']/Blog">
        <li><a href="/Blog/Blog.aspx?Id={@Id}"><xsl:value-of select="@Title"/></a></li>
      </xsl:for-each></ul>
    </xsl:if>
    <xsl:for-each select="/Page/Collection[@Type = 'Comment']">
      <h3>Comments</h3>
      <xsl:for-each select="Comment">
        <div>
          <p><b><xsl:value-of select="@NickName"/></b>, <xsl:value-of select="@CreateDate"/>
            <xsl:if test="c:has($g, 8199) or (@UserId = $me and c:has($g, 8200))"> | <a href="/Blog/Blog.aspx?Action=Delete&amp;CommentId={@Id}">Delete</a></xsl:if></p>
          <div><xsl:value-of select="@Content" disable-output-escaping="yes"/></div>
        </div>
      </xsl:for-each>
      <xsl:apply-templates select="." mode="pager"/>
    </xsl:for-each>
    <xsl:for-each select="/Page/Blog[@IsComment = 'True']">
      <h3>Write a comment</h3>
      <form method="post" action="/Blog/Blog.aspx?Action=Update">
        <input type="hidden" name="__VIEWSTATE" value=""/>
        <input type="hidden" name="BlogId" value="{@Id}"/>
        <p>Nickname <input name="Nickname" value="{$user/@Nickname}"/> <label><input type="checkbox" name="Saveable" value="true"/> remember</label></p>
        <p><textarea name="Content" rows="6" cols="60"></textarea></p>
        <p><input type="submit" value="Send"/></p>
      </form>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
