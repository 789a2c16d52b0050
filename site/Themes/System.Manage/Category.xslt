<?xml version="1.0" encoding="utf-8"?>
<!-- Categories: the tree by depth with filters, and the add/edit form (ParentId for a child). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:c="http://cszi.com/XSL/Common/2008" exclude-result-prefixes="c">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'分类管理'"/>
  <xsl:variable name="channels" select="/Page/Collection[@Type='Channel']/Channel"/>
  <xsl:variable name="states" select="'Normal:正常 Hidden:隐藏 Close:关闭'"/>
  <xsl:template match="Page" mode="body">
    <xsl:variable name="all" select="Collection[@Type='Category']/Category"/>
    <p><a href="Category.aspx">列表</a> | <a href="?Action=Edit">新增分类</a> | <a href="?Action=UpdateCache">更新缓存</a></p>
    <xsl:choose>
      <xsl:when test="$Action = 'Edit'">
        <xsl:variable name="i" select="Category"/>
        <xsl:variable name="pid" select="string($i/@ParentId | Variables/Variable[@Name='ParentId'][not($i)])"/>
        <xsl:call-template name="form">
          <xsl:with-param name="rows">
            <tr><th>频道</th><td><select name="ChannelId"><xsl:apply-templates select="$channels[@Style != 'None']" mode="o"><xsl:with-param name="v" select="$i/@ChannelId | $all[@Id = $pid]/@ChannelId"/></xsl:apply-templates></select></td></tr>
            <tr><th>上级分类</th><td><select name="ParentId"><option value="0">(顶级)</option><xsl:apply-templates select="$all[not(@ParentId = $all/@Id)]" mode="tree"><xsl:sort select="@ChannelId" data-type="number"/><xsl:sort select="@Orders" data-type="number"/><xsl:with-param name="v" select="$pid"/><xsl:with-param name="x" select="string($i/@Id)"/></xsl:apply-templates></select></td></tr>
            <xsl:call-template name="f">
              <xsl:with-param name="l" select="'Name:名称 Title:说明 Orders:排序'"/>
              <xsl:with-param name="s" select="$i"/>
            </xsl:call-template>
            <tr><th>状态</th><td><select name="State"><xsl:call-template name="e"><xsl:with-param name="l" select="$states"/><xsl:with-param name="v" select="$i/@State"/></xsl:call-template></select></td></tr>
          </xsl:with-param>
        </xsl:call-template>
      </xsl:when>
      <xsl:otherwise>
        <xsl:call-template name="sf"><xsl:with-param name="l" select="'Name:名称'"/></xsl:call-template>
        <form method="get" action="Category.aspx">
          <select name="ChannelId"><option value="">(频道)</option><xsl:apply-templates select="$channels" mode="o"/></select>
          <select name="State"><option value="">(状态)</option><xsl:call-template name="e"><xsl:with-param name="l" select="$states"/></xsl:call-template></select>
          <input type="submit" value="筛选"/>
        </form>
        <table>
          <tr><th>名称</th><th>说明</th><th>频道</th><th>文章</th><th>状态</th><th>排序</th><th/></tr>
          <xsl:apply-templates select="$all[not(@ParentId = $all/@Id)]" mode="tree">
            <xsl:sort select="@ChannelId" data-type="number"/>
            <xsl:sort select="@Orders" data-type="number"/>
            <xsl:with-param name="row" select="1"/>
          </xsl:apply-templates>
        </table>
        <xsl:apply-templates select="Collection[@Type='Category']" mode="paging"/>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <!-- A category and, below it, its children: a table row, or an option (skipping $x and its branch). -->
  <xsl:template match="Category" mode="tree">
    <xsl:param name="row"/>
    <xsl:param name="v"/>
    <xsl:param name="x"/>
    <xsl:if test="not(@Id = $x)">
      <xsl:variable name="n" select="concat(c:repeatstring('— ', number(@Depth) - 1), @Name)"/>
      <xsl:choose>
        <xsl:when test="$row">
          <tr>
            <td><xsl:value-of select="$n"/></td>
            <td><xsl:value-of select="@Title"/></td>
            <td><xsl:value-of select="$channels[@Id = current()/@ChannelId]/@Name"/></td>
            <td><xsl:value-of select="@Total"/></td>
            <td><xsl:value-of select="@State"/></td>
            <td><xsl:value-of select="@Orders"/></td>
            <td><a href="?Action=Edit&amp;ParentId={@Id}">添加子类</a> | <a href="?Action=Edit&amp;Id={@Id}">编辑</a> | <a href="?Action=Delete&amp;Id={@Id}">删除</a></td>
          </tr>
        </xsl:when>
        <xsl:otherwise>
          <option value="{@Id}"><xsl:if test="@Id = $v"><xsl:attribute name="selected">selected</xsl:attribute></xsl:if><xsl:value-of select="$n"/></option>
        </xsl:otherwise>
      </xsl:choose>
      <xsl:apply-templates select="../Category[@ParentId = current()/@Id]" mode="tree">
        <xsl:sort select="@Orders" data-type="number"/>
        <xsl:with-param name="row" select="$row"/>
        <xsl:with-param name="v" select="$v"/>
        <xsl:with-param name="x" select="$x"/>
      </xsl:apply-templates>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
