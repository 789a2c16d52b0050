<?xml version="1.0" encoding="utf-8"?>
<!-- Upload form (only with the GUID the page issues to members with the upload right) and the saved file. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:template name="title">Upload</xsl:template>
  <xsl:template name="main">
    <h2>Upload</h2>
    <xsl:for-each select="/Page/FileUpload">
      <p><xsl:value-of select="@State"/>: <a href="{@Url}"><xsl:value-of select="@FileName"/></a> (<xsl:value-of select="@Size"/>)</p>
      <p><xsl:call-template name="split"><xsl:with-param name="s" select="@Thumbs"/></xsl:call-template></p>
    </xsl:for-each>
    <xsl:for-each select="$var[@Name = 'GUID']">
      <form method="post" action="/Upload.aspx" enctype="multipart/form-data">
        <input type="hidden" name="__VIEWSTATE" value=""/>
        <input type="hidden" name="GUID" value="{.}"/>
        <p><input type="file" name="fileUpload"/> <input type="submit" value="Upload"/></p>
      </form>
    </xsl:for-each>
    <xsl:if test="not($var[@Name = 'GUID'])"><p>You have no upload right.</p></xsl:if>
  </xsl:template>
</xsl:stylesheet>
