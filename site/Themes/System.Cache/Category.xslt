<?xml version="1.0" encoding="utf-8"?>
<!-- One channel's categories in tree order (parent before its children): Cache/{path}Categorys.xml -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:key name="child" match="Category" use="@ParentId"/>
  <xsl:template match="/">
    <Categorys>
      <xsl:apply-templates select="Cache/Collection/Category[not(../Category/@Id = @ParentId)]">
        <xsl:sort select="@Orders" data-type="number"/>
      </xsl:apply-templates>
    </Categorys>
  </xsl:template>
  <xsl:template match="Category">
    <Category Id="{@Id}" Name="{@Name}" Title="{@Title}" Count="{@Count}" Depth="{@Depth}" ParentId="{@ParentId}" State="{@State}"/>
    <xsl:apply-templates select="key('child', @Id)">
      <xsl:sort select="@Orders" data-type="number"/>
    </xsl:apply-templates>
  </xsl:template>
</xsl:stylesheet>
