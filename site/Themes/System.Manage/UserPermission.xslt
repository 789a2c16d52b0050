<?xml version="1.0" encoding="utf-8"?>
<!-- A role's permissions: one check box per ManageTaskType and UserTaskType value. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'角色权限'"/>
  <xsl:template match="Page" mode="body">
    <p><a href="UserRole.aspx">角色列表</a></p>
    <xsl:for-each select="UserRole">
      <form method="post" action="?{/Page/@Query}">
        <input type="hidden" name="__VIEWSTATE" value=""/>
        <h4><xsl:value-of select="@Name"/> - 管理权限</h4>
        <xsl:call-template name="pm">
          <xsl:with-param name="l" select="'1026:进入首页 1027:缓存管理 1030:查看设置 1031:编辑设置 1032:初始化设置 1033:还原设置 1034:备份设置 1041:查看角色 1042:编辑角色 1043:删除角色 1044:查看权限 1045:编辑权限 1046:查看会员组 1047:编辑会员组 1048:删除会员组 1050:查看管理员 1051:编辑管理员 1052:删除管理员 1054:数据修复 1055:查看数据库 1056:备份数据库 1057:还原数据库 1058:下载数据库 1059:删除数据库 1060:查看会员 1061:编辑会员 1062:删除会员 1070:查看会员日志密码 1071:查看会员日志 1072:删除会员日志 1080:查看类别 1081:编辑类别 1082:删除类别 1090:查看链接 1091:编辑链接 1092:删除链接 1096:查看自定义页面 1097:编辑自定义页面 1098:删除自定义页面'"/>
        </xsl:call-template>
        <h4>用户权限</h4>
        <xsl:call-template name="pm">
          <xsl:with-param name="l" select="'1025:管理登录 8193:上传文件 8195:读取留言 8196:发表留言 8197:编辑留言 8198:编辑自己的留言 8199:删除留言 8200:删除自己的留言 10240:读取草稿 10241:读取公开博客 10242:读取会员博客 10243:读取单位博客 10251:编辑博客 10252:编辑自己的博客 10253:删除博客 10254:删除自己的博客'"/>
        </xsl:call-template>
        <p><input type="submit" value="保存"/></p>
      </form>
    </xsl:for-each>
  </xsl:template>

  <xsl:template name="pm">
    <xsl:param name="l"/>
    <xsl:variable name="i" select="substring-before(concat(normalize-space($l), ' '), ' ')"/>
    <xsl:if test="$i">
      <xsl:variable name="v" select="substring-before($i, ':')"/>
      <label><input type="checkbox" name="Permission" value="{$v}"><xsl:if test="contains(concat(',', @Permission, ','), concat(',', $v, ','))"><xsl:attribute name="checked">checked</xsl:attribute></xsl:if></input><xsl:value-of select="substring-after($i, ':')"/></label><br/>
      <xsl:call-template name="pm">
        <xsl:with-param name="l" select="substring-after(normalize-space($l), ' ')"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
