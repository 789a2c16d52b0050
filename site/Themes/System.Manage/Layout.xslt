<?xml version="1.0" encoding="utf-8"?>
<!-- Shared layout of the admin theme: page frame, messages, paging and form helpers. Pages import it and set $title and the body. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="no"/>
  <xsl:variable name="title" select="'管理'"/>
  <xsl:variable name="q" select="concat('&amp;', /Page/@Query, '&amp;')"/>
  <xsl:variable name="Action" select="string(/Page/Variables/Variable[@Name='Action'])"/>
  <xsl:variable name="groups" select="/Page/Collection[@Type='UserGroup']/UserGroup"/>
  <xsl:variable name="roles" select="/Page/Collection[@Type='UserRole']/UserRole"/>

  <xsl:template match="/">
    <xsl:text disable-output-escaping="yes">&lt;!DOCTYPE html&gt;</xsl:text>
    <html>
      <head>
        <title><xsl:value-of select="$title"/></title>
        <style>body{font:13px sans-serif}table{border-collapse:collapse;margin:6px 0}td,th{border:1px solid #ccc;padding:2px 6px;text-align:left}.msg{border:1px solid #c90;background:#ffc;padding:6px}</style>
      </head>
      <body>
        <h3><xsl:value-of select="$title"/></h3>
        <xsl:apply-templates select="Page/Exception"/>
        <xsl:apply-templates select="Page" mode="body"/>
        <xsl:apply-templates select="Page/Execution"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="Exception">
    <p class="msg"><b><xsl:value-of select="concat(@Kind, ': ', @Type)"/></b><xsl:text> </xsl:text><xsl:value-of select="@Message"/></p>
  </xsl:template>

  <xsl:template match="Execution">
    <p><small><xsl:value-of select="concat(@Time, ' ', @Milliseconds, 'ms')"/></small></p>
  </xsl:template>

  <!-- Attributes of the statistics row as a table. -->
  <xsl:template match="Statistic">
    <table>
      <xsl:for-each select="@*">
        <tr><th><xsl:value-of select="name()"/></th><td><xsl:value-of select="."/></td></tr>
      </xsl:for-each>
    </table>
  </xsl:template>

  <!-- Paging line of a paged collection: ?{UrlParams}&PageIndex=n -->
  <xsl:template match="Collection[@Records &gt; 0]" mode="paging">
    <xsl:variable name="u">?<xsl:if test="@UrlParams != ''"><xsl:value-of select="@UrlParams"/>&amp;</xsl:if>PageIndex=</xsl:variable>
    <p>
      <xsl:value-of select="concat(@PageIndex, '/', @PageCount, ' (', @Records, ') ')"/>
      <xsl:if test="@PageIndex &gt; 1"><a href="{$u}1">首页</a>&#160;<a href="{$u}{@PageIndex - 1}">上页</a>&#160;</xsl:if>
      <xsl:if test="@PageIndex &lt; @PageCount"><a href="{$u}{@PageIndex + 1}">下页</a>&#160;<a href="{$u}{@PageCount}">末页</a></xsl:if>
    </p>
  </xsl:template>

  <xsl:template match="Collection" mode="paging"/>

  <!-- Form rows from a list "Field:Label[:kind] ..." (kind b = yes/no, a = text area, p = password); values from the attributes or child elements of $s. -->
  <xsl:template name="f">
    <xsl:param name="l"/>
    <xsl:param name="s" select="/.."/>
    <xsl:param name="p"/>
    <xsl:variable name="i" select="substring-before(concat(normalize-space($l), ' '), ' ')"/>
    <xsl:if test="$i">
      <xsl:variable name="n" select="concat($p, substring-before($i, ':'))"/>
      <xsl:variable name="r" select="substring-after($i, ':')"/>
      <xsl:variable name="k" select="substring-after($r, ':')"/>
      <xsl:variable name="v" select="string(($s/@* | $s/*)[local-name() = substring-before($i, ':')])"/>
      <tr>
        <th><xsl:value-of select="substring-before(concat($r, ':'), ':')"/></th>
        <td>
          <xsl:choose>
            <xsl:when test="$k = 'b'">
              <select name="{$n}"><xsl:call-template name="e"><xsl:with-param name="l" select="'true:是 false:否'"/><xsl:with-param name="v" select="$v = 'true'"/></xsl:call-template></select>
            </xsl:when>
            <xsl:when test="$k = 'a'"><textarea name="{$n}" rows="4" cols="60"><xsl:value-of select="$v"/></textarea></xsl:when>
            <xsl:when test="$k = 'p'"><input type="password" name="{$n}"/></xsl:when>
            <xsl:otherwise><input name="{$n}" value="{$v}" size="50"/></xsl:otherwise>
          </xsl:choose>
        </td>
      </tr>
      <xsl:call-template name="f">
        <xsl:with-param name="l" select="substring-after(normalize-space($l), ' ')"/>
        <xsl:with-param name="s" select="$s"/>
        <xsl:with-param name="p" select="$p"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>

  <!-- The POST form back to this page (__VIEWSTATE marks the post back) around the given table rows. -->
  <xsl:template name="form">
    <xsl:param name="rows"/>
    <form method="post" action="?{/Page/@Query}">
      <input type="hidden" name="__VIEWSTATE" value=""/>
      <table><xsl:copy-of select="$rows"/></table>
      <input type="submit" value="保存"/>
    </form>
  </xsl:template>

  <!-- One GET search form per text filter "Field:Label ..." (an empty text would filter on ''). -->
  <xsl:template name="sf">
    <xsl:param name="l"/>
    <xsl:variable name="i" select="substring-before(concat(normalize-space($l), ' '), ' ')"/>
    <xsl:if test="$i">
      <form method="get"><xsl:value-of select="substring-after($i, ':')"/>&#160;<input name="{substring-before($i, ':')}"/><input type="submit" value="查找"/></form>
      <xsl:call-template name="sf">
        <xsl:with-param name="l" select="substring-after(normalize-space($l), ' ')"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>

  <!-- Options from a list "Value:Label ...", $v selected. -->
  <xsl:template name="e">
    <xsl:param name="l"/>
    <xsl:param name="v"/>
    <xsl:variable name="i" select="substring-before(concat(normalize-space($l), ' '), ' ')"/>
    <xsl:if test="$i">
      <xsl:variable name="o" select="substring-before($i, ':')"/>
      <option value="{$o}"><xsl:if test="$o = string($v)"><xsl:attribute name="selected">selected</xsl:attribute></xsl:if><xsl:value-of select="substring-after($i, ':')"/></option>
      <xsl:call-template name="e">
        <xsl:with-param name="l" select="substring-after(normalize-space($l), ' ')"/>
        <xsl:with-param name="v" select="$v"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>

  <!-- An option per component (Id, Name, Title), $v selected. -->
  <xsl:template match="*" mode="o">
    <xsl:param name="v"/>
    <option value="{@Id}"><xsl:if test="@Id = string($v)"><xsl:attribute name="selected">selected</xsl:attribute></xsl:if><xsl:apply-templates select="." mode="n"/></option>
  </xsl:template>

  <!-- Name, and Title when it differs. -->
  <xsl:template match="*" mode="n">
    <xsl:value-of select="@Name"/>
    <xsl:if test="@Title != @Name"> (<xsl:value-of select="@Title"/>)</xsl:if>
  </xsl:template>

  <!-- Group and role names of a GroupId. -->
  <xsl:template name="group">
    <xsl:param name="id"/>
    <xsl:variable name="g" select="$groups[@Id = $id]"/>
    <td><xsl:apply-templates select="$g" mode="n"/></td>
    <td><xsl:value-of select="$roles[@Id = $g/@RoleId]/@Name"/></td>
  </xsl:template>
</xsl:stylesheet>
