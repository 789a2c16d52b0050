<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:variable name="title" select="'数据库'"/>
  <xsl:template match="Page" mode="body">
    <p><a href="?Action=Backup">备份数据库</a> | <a href="?Action=Quit">关闭数据连接</a></p>
    <h4>App_Data</h4>
    <table>
      <tr><th>文件</th><th>大小(MB)</th><th>修改时间</th></tr>
      <xsl:for-each select="Collection/Use">
        <tr><td><xsl:value-of select="@FileName"/></td><td><xsl:value-of select="@FileSize"/></td><td><xsl:value-of select="@WriteTime"/></td></tr>
      </xsl:for-each>
    </table>
    <h4>App_Data/Backup</h4>
    <table>
      <tr><th>文件</th><th>大小(MB)</th><th>修改时间</th><th/></tr>
      <xsl:for-each select="Collection/Backup">
        <tr><td><xsl:value-of select="@FileName"/></td><td><xsl:value-of select="@FileSize"/></td><td><xsl:value-of select="@WriteTime"/></td>
          <td><a href="?Action=Restore&amp;File={@FileName}">恢复</a> | <a href="?Action=Delete&amp;File={@FileName}">删除</a></td></tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
