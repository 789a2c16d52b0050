<?xml version="1.0" encoding="utf-8"?>
<!-- Site settings: every field SettingBiz.Change reads, by the Channel tab (System or Blog). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'网站设置'"/>
  <xsl:template match="Page" mode="body">
    <xsl:variable name="ch" select="string(Variables/Variable[@Name='Channel'])"/>
    <xsl:variable name="w" select="(Setting/WebConfig//Name)[1]/.."/>
    <p>
      <a href="?Channel=System">系统</a> | <a href="?Channel=Blog">博客</a> |
      <a href="?Action=Initialize">载入初始设置</a> | <a href="?Action=LoadFromDefault">载入默认设置</a> | <a href="?Action=Backup">保存为默认设置</a>
    </p>
    <form method="post">
      <xsl:attribute name="action">?Channel=<xsl:choose><xsl:when test="$ch = 'Blog'">Blog</xsl:when><xsl:otherwise>System</xsl:otherwise></xsl:choose></xsl:attribute>
      <input type="hidden" name="__VIEWSTATE" value=""/>
      <table>
        <xsl:choose>
          <xsl:when test="$ch = 'Blog'">
            <xsl:call-template name="f">
              <xsl:with-param name="l" select="'IsClose:关闭博客:b CloseReason:关闭原因:a Announce:公告:a SayToMySelf:自述:a RelationalTopN:相关文章数'"/>
              <xsl:with-param name="s" select="$w/BlogConfig"/>
              <xsl:with-param name="p" select="'Blog_'"/>
            </xsl:call-template>
          </xsl:when>
          <xsl:otherwise>
            <xsl:call-template name="f">
              <xsl:with-param name="l" select="'Name:网站名称 Title:标题 Url:网址 LogoUrl:Logo Keywords:关键字 Description:描述:a Copyright:版权:a BuildTime:建站时间 Theme:主题 StyleFile:样式文件 ScriptFile:脚本文件 ICP:备案号 ICPUrl:备案网址 IpEngine:IP查询地址 IsClose:关闭网站:b CloseReason:关闭原因:a Master:站长 MasterEmail:站长邮箱 EmailHost:邮件服务器 EmailUserName:邮件用户名 EmailUserPass:邮件密码 PageSize:每页条数 ListPageSize:列表每页条数 CommentPageSize:评论每页条数 CommonRank:排行条数 UploadPath:上传目录 UserAvatar:头像目录 UserVerify:认证目录 UploadExtName:上传扩展名 ThumbSize:缩略图尺寸 UploadFileSize:上传大小KB IsAllowReg:允许注册:b RegFilter:注册过滤:a IpFilter:IP过滤:a CommentFilter:评论过滤:a IsCommentValidate:评论验证码:b IsLoginValidate:登录验证码:b IsRegValidate:注册验证码:b'"/>
              <xsl:with-param name="s" select="$w"/>
            </xsl:call-template>
          </xsl:otherwise>
        </xsl:choose>
      </table>
      <input type="submit" value="保存"/>
    </form>
  </xsl:template>
</xsl:stylesheet>
