<?xml version="1.0" encoding="utf-8"?>
<!-- Admin menu: an entry only where the admin's group role has the ManageTaskType flag. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:c="http://cszi.com/XSL/Common/2008" exclude-result-prefixes="c">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'菜单'"/>
  <xsl:variable name="g" select="sum(/Page/AdminInfo/@GroupId)"/>
  <xsl:template match="Page" mode="body">
    <ul>
      <xsl:if test="c:has($g, 1026)"><li><a href="Default.aspx" target="main">统计</a></li><li><a href="Channel.aspx" target="main">频道</a></li></xsl:if>
      <xsl:if test="c:has($g, 1030)"><li><a href="SiteSetting.aspx?Channel=System" target="main">系统设置</a></li><li><a href="SiteSetting.aspx?Channel=Blog" target="main">博客设置</a></li></xsl:if>
      <xsl:if test="c:has($g, 1080)"><li><a href="Category.aspx" target="main">分类</a></li></xsl:if>
      <xsl:if test="c:has($g, 1090)"><li><a href="Link.aspx" target="main">友情链接</a></li></xsl:if>
      <xsl:if test="c:has($g, 1096)"><li><a href="SitePage.aspx" target="main">自定义页面</a></li></xsl:if>
      <xsl:if test="c:has($g, 1027) and c:has($g, 1031)"><li><a href="Cache.aspx" target="main">缓存</a></li></xsl:if>
      <xsl:if test="c:has($g, 1054)"><li><a href="DataFix.aspx" target="main">数据校准</a></li></xsl:if>
      <xsl:if test="c:has($g, 1055)"><li><a href="Database.aspx" target="main">数据库</a></li></xsl:if>
      <xsl:if test="c:has($g, 1060)"><li><a href="User.aspx" target="main">会员</a></li></xsl:if>
      <xsl:if test="c:has($g, 1046)"><li><a href="UserGroup.aspx" target="main">会员组</a></li></xsl:if>
      <xsl:if test="c:has($g, 1041)"><li><a href="UserRole.aspx" target="main">角色与权限</a></li></xsl:if>
      <xsl:if test="c:has($g, 1050)"><li><a href="Manager.aspx" target="main">管理员</a></li></xsl:if>
      <xsl:if test="c:has($g, 1071)"><li><a href="UserLog.aspx" target="main">日志</a></li></xsl:if>
      <li><a href="Abandon.aspx" target="_top">退出</a></li>
    </ul>
  </xsl:template>
</xsl:stylesheet>
