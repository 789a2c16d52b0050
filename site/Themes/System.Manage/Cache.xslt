<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'缓存管理'"/>
  <xsl:template match="Page" mode="body">
    <ul>
      <li><a href="?Action=UserSetting">清除用户组和角色缓存</a></li>
      <li><a href="?Action=BlogHot">生成热门文章缓存</a></li>
      <li><a href="?Action=LastComment">生成最新评论缓存</a></li>
      <li><a href="?Action=Config">生成站点配置缓存</a></li>
      <li><a href="?Action=Category">生成分类缓存</a></li>
      <li><a href="?Action=Link">生成友情链接缓存</a></li>
      <li><a href="?Action=BlogCategoryCount">重新统计分类文章数</a></li>
      <li><a href="?Action=TagReload">重新计算标签</a></li>
    </ul>
  </xsl:template>
</xsl:stylesheet>
