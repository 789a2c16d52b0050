<?xml version="1.0" encoding="utf-8"?>
<!-- XML answer of the user service: the exception if one was thrown, else the last AjaxMessage. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:template match="/">
    <xsl:choose>
      <xsl:when test="Page/Exception"><xsl:copy-of select="Page/Exception[1]"/></xsl:when>
      <xsl:when test="Page/AjaxMessage"><xsl:copy-of select="Page/AjaxMessage[last()]"/></xsl:when>
      <xsl:otherwise><AjaxMessage/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
