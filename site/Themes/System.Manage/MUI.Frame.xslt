<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="Layout.xslt"/>
  <xsl:template match="/">
    <xsl:text disable-output-escaping="yes">&lt;!DOCTYPE html&gt;</xsl:text>
    <html>
      <head><title>管理</title></head>
      <frameset rows="50,*">
        <frame src="TopFrame.aspx" name="top"/>
        <frameset cols="180,*">
          <frame src="Menu.aspx" name="menu"/>
          <frame src="Default.aspx" name="main"/>
        </frameset>
      </frameset>
    </html>
  </xsl:template>
</xsl:stylesheet>
