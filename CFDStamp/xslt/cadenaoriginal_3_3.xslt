<?xml version="1.0" encoding="UTF-8"?>
<!-- Cadena original de un CFDI 3.3, en su forma mas simple: ||valor|valor|...|| con los atributos del comprobante y de
     sus nodos en el orden del documento, sin Sello ni Certificado, sin la Addenda ni el timbre fiscal digital -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:cfdi="http://www.sat.gob.mx/cfd/3"
                xmlns:tfd="http://www.sat.gob.mx/TimbreFiscalDigital">
  <xsl:output method="text" encoding="UTF-8" />
  <xsl:template match="/">|<xsl:apply-templates select="cfdi:Comprobante" />||</xsl:template>
  <xsl:template match="*">
    <xsl:for-each select="@*[namespace-uri() = '' and name() != 'Sello' and name() != 'Certificado']">|<xsl:value-of select="normalize-space(.)" /></xsl:for-each>
    <xsl:apply-templates select="*[not(self::cfdi:Addenda) and not(self::tfd:TimbreFiscalDigital)]" />
  </xsl:template>
</xsl:stylesheet>
