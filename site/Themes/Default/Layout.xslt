<?xml version="1.0" encoding="utf-8"?>
<!-- Shared front layout: every page except Blog/Feed.xslt imports it and overrides the named templates "title" and "main". -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:c="http://cszi.com/XSL/Common/2008" exclude-result-prefixes="c">
  <xsl:output method="html" encoding="utf-8" doctype-public="-//W3C//DTD HTML 4.01//EN"/>
  <xsl:param name="CachePath"/>
  <xsl:variable name="site" select="document(concat($CachePath, 'WebSite.config'))/WebSite"/>
  <xsl:variable name="cats" select="document(concat($CachePath, 'BlogCategorys.xml'))/Categorys/Category"/>
  <xsl:variable name="user" select="(/Page/UserInfo | /Page/UserAccount)[1]"/>
  <xsl:variable name="var" select="/Page/Variables/Variable"/>

  <xsl:template name="title"/>
  <xsl:template name="main"/>

  <xsl:template match="/">
    <xsl:variable name="t"><xsl:call-template name="title"/></xsl:variable>
    <html>
      <head>
        <title><xsl:if test="$t != ''"><xsl:value-of select="$t"/> - </xsl:if><xsl:value-of select="$site/Name"/></title>
        <meta name="keywords" content="{$site/Keywords}"/>
        <meta name="description" content="{$site/Description}"/>
        <style>body{font:14px sans-serif;max-width:960px;margin:auto}#side{float:right;width:230px}#main{margin-right:250px}#nav a{margin-right:10px}.Error{color:#b00}.Message{color:#070}#ft{clear:both;border-top:1px solid #ccc}</style>
      </head>
      <body>
        <div id="hd">
          <h1><a href="/"><xsl:value-of select="$site/Name"/></a></h1>
          <p><xsl:value-of select="$site/Title"/></p>
          <p id="nav"><xsl:for-each select="$site/Nav/a"><a href="{@href}"><xsl:value-of select="."/></a></xsl:for-each></p>
        </div>
        <div id="side">
          <h3>Member</h3>
          <xsl:choose>
            <xsl:when test="$user/@Id &gt; 0">
              <p><xsl:value-of select="$user/@Nickname"/><br/>
                <a href="/User/Default.aspx">My home</a> | <a href="/Blog/Edit.aspx">Write</a> | <a href="/Upload.aspx">Upload</a> | <a href="/User/Login.aspx?Action=Quit">Logout</a></p>
            </xsl:when>
            <xsl:otherwise><p><a href="/User/Login.aspx">Login</a> | <a href="/User/Register.aspx">Register</a></p></xsl:otherwise>
          </xsl:choose>
          <h3>Categories</h3>
          <ul><xsl:for-each select="$cats">
            <li><xsl:value-of select="c:repeatstring('&#8212;', @Depth - 1)"/><a href="/Blog/Default.aspx?CategoryId={@Id}"><xsl:value-of select="@Name"/></a> (<xsl:value-of select="@Count"/>)</li>
          </xsl:for-each></ul>
          <h3>Hot posts</h3>
          <ul><xsl:for-each select="document(concat($CachePath, 'BlogHotRank.xml'))/Blogs/Blog">
            <li><a href="/Blog/Blog.aspx?Id={@Id}"><xsl:value-of select="@Title"/></a> (<xsl:value-of select="@Hits"/>)</li>
          </xsl:for-each></ul>
          <h3>Latest comments</h3>
          <ul><xsl:for-each select="document(concat($CachePath, 'BlogCommentLastRank.xml'))/Comments/Comment">
            <li><a href="/Blog/Blog.aspx?Id={@BlogId}"><xsl:value-of select="@NickName"/>: <xsl:value-of select="substring(@Content, 1, 40)"/></a></li>
          </xsl:for-each></ul>
          <h3>Links</h3>
          <ul><xsl:for-each select="document(concat($CachePath, 'Links.xml'))/Links/Link">
            <li><a href="{@Url}" title="{@Title}"><xsl:value-of select="@Name"/></a></li>
          </xsl:for-each></ul>
          <xsl:for-each select="c:statistic()">
            <h3>Statistics</h3>
            <p>Posts <xsl:value-of select="@Blogs"/>, comments <xsl:value-of select="@Comments"/>, members <xsl:value-of select="@Users"/>, visits <xsl:value-of select="@Visits"/></p>
          </xsl:for-each>
        </div>
        <div id="main">
          <xsl:apply-templates select="/Page/Exception"/>
          <xsl:call-template name="main"/>
        </div>
        <div id="ft">
          <xsl:value-of select="$site/Copyright" disable-output-escaping="yes"/>
          <xsl:for-each select="$site/ICP"> | <a href="{../ICPUrl}"><xsl:value-of select="."/></a></xsl:for-each>
          <xsl:for-each select="/Page/Execution[1]"> | <xsl:value-of select="@Time"/>, <xsl:value-of select="@Milliseconds"/> ms</xsl:for-each>
        </div>
      </body>
    </html>
  </xsl:template>

  <!-- Error or success message: type, custom message and a way back. -->
  <xsl:template match="Exception">
    <div class="{@Kind}">
      <h2><xsl:value-of select="@Type"/></h2>
      <p><xsl:value-of select="@Message"/></p>
      <p><a href="{/Page/@Path}">Back</a> | <a href="/">Home</a></p>
    </div>
  </xsl:template>

  <!-- Post list (home, post list, search): the search words, the posts and their paging. -->
  <xsl:template name="posts">
    <xsl:for-each select="$var[@Name = 'QTitle']"><h2><xsl:value-of select="."/></h2></xsl:for-each>
    <xsl:for-each select="/Page/Collection[@Type = 'Blog']">
      <xsl:for-each select="Blog">
        <div>
          <h3><a href="/Blog/Blog.aspx?Id={@Id}"><xsl:value-of select="@Title"/></a></h3>
          <xsl:apply-templates select="." mode="meta"/>
          <div><xsl:value-of select="@Summary" disable-output-escaping="yes"/></div>
        </div>
      </xsl:for-each>
      <xsl:apply-templates select="." mode="pager"/>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="Blog" mode="meta">
    <p><a href="/Blog/Default.aspx?Nickname={@Nickname}"><xsl:value-of select="@Nickname"/></a>, <xsl:value-of select="@CreateDate"/>,
      <a href="/Blog/Default.aspx?CategoryId={@CategoryId}"><xsl:value-of select="$cats[@Id = current()/@CategoryId]/@Name"/></a>,
      hits <xsl:value-of select="@Hits"/>, comments <xsl:value-of select="@Comments"/>.
      Tags: <xsl:call-template name="split"><xsl:with-param name="s" select="@Tags"/><xsl:with-param name="pre" select="'/Blog/Default.aspx?Tag='"/></xsl:call-template></p>
  </xsl:template>

  <!-- A member's account (UserAccount written under any element name). -->
  <xsl:template match="*" mode="account">
    <table>
      <tr><td>User name</td><td><xsl:value-of select="@UserName"/></td></tr>
      <tr><td>Nickname</td><td><xsl:value-of select="@Nickname"/></td></tr>
      <tr><td>E-mail</td><td><xsl:value-of select="@Email"/></td></tr>
      <tr><td>Sex</td><td><xsl:value-of select="@Sex"/></td></tr>
      <tr><td>Status</td><td><xsl:value-of select="@Status"/></td></tr>
      <tr><td>Registered</td><td><xsl:value-of select="@RegTime"/> (<xsl:value-of select="@RegIp"/>)</td></tr>
      <tr><td>Last login</td><td><xsl:value-of select="@LastLoginTime"/> (<xsl:value-of select="@LastLoginIp"/>), <xsl:value-of select="@Logins"/> logins</td></tr>
    </table>
  </xsl:template>

  <!-- Links for a comma-separated list: href = pre + item. -->
  <xsl:template name="split">
    <xsl:param name="s"/>
    <xsl:param name="pre"/>
    <xsl:variable name="t" select="substring-before(concat($s, ','), ',')"/>
    <xsl:if test="$t != ''"><a href="{$pre}{$t}"><xsl:value-of select="$t"/></a><xsl:text> </xsl:text></xsl:if>
    <xsl:if test="contains($s, ',')">
      <xsl:call-template name="split">
        <xsl:with-param name="s" select="substring-after($s, ',')"/>
        <xsl:with-param name="pre" select="$pre"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>

  <!-- Options for a space-separated list of values, v selected. -->
  <xsl:template name="opts">
    <xsl:param name="l"/>
    <xsl:param name="v"/>
    <xsl:variable name="t" select="substring-before(concat($l, ' '), ' ')"/>
    <option><xsl:if test="$t = $v"><xsl:attribute name="selected">selected</xsl:attribute></xsl:if><xsl:value-of select="$t"/></option>
    <xsl:if test="contains($l, ' ')">
      <xsl:call-template name="opts">
        <xsl:with-param name="l" select="substring-after($l, ' ')"/>
        <xsl:with-param name="v" select="$v"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>

  <!-- Paging links that keep the collection's filters. -->
  <xsl:template match="Collection[@PageCount &gt; 1]" mode="pager">
    <xsl:variable name="u" select="concat('?', @UrlParams, substring('&amp;', 1, number(@UrlParams != '')), 'PageIndex=')"/>
    <p>Page <xsl:value-of select="@PageIndex"/> of <xsl:value-of select="@PageCount"/> (<xsl:value-of select="@Records"/>)
      <xsl:if test="@PageIndex &gt; 1">| <a href="{$u}1">First</a> | <a href="{$u}{@PageIndex - 1}">Prev</a></xsl:if>
      <xsl:if test="@PageIndex &lt; @PageCount">| <a href="{$u}{@PageIndex + 1}">Next</a> | <a href="{$u}{@PageCount}">Last</a></xsl:if>
    </p>
  </xsl:template>
</xsl:stylesheet>
