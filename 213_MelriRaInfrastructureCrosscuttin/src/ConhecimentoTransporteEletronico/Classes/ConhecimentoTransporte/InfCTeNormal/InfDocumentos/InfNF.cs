/*
 * Describes one paper invoice referenced by the CTe: identification, issue and delivery dates,
 * ICMS and product totals, CFOP, weight, and the cargo and transport units it uses. Dates and
 * decimals are held in ignored typed properties and reach the XML through string twins, which
 * format on write and parse on read. The Com methods each set one field and return the same
 * instance, so a caller can build the object from Criar in any order. Text values pass through
 * LimparEspacos before they are stored.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfDocumentos
{
   public class InfNF
   {
      /// <summary>
      /// M02-Número do Romaneio da NF
      /// </summary>
      [XmlElement(ElementName = "nRoma")]
      public string nRoma
      {
         get;
         set;
      }

      /// <summary>
      /// M06-Número do Pedido da NF
      /// </summary>
      [XmlElement(ElementName = "nPed")]
      public string nPed
      {
         get;
         set;
      }

      /// <summary>
      /// M07-Modelo da NF
      /// </summary>
      [XmlElement(ElementName = "mod")]
      public string mod
      {
         get;
         set;
      }

      /// <summary>
      /// M08-Serie da NF
      /// </summary>
      [XmlElement(ElementName = "serie")]
      public string serie
      {
         get;
         set;
      }

      /// <summary>
      /// M09-Número
      /// </summary>
      [XmlElement(ElementName = "nDoc")]
      public string nDoc
      {
         get;
         set;
      }

      /// <summary>
      /// M10-DtEmi
      /// </summary>
      [XmlIgnore]
      public DateTime dEmi
      {
         get;
         set;
      }

      [XmlElement(ElementName = "dEmi")]
      public string stringdEmi
      {
         // An unset date stays at DateTime.MinValue and returns null, so dEmi is left out; any
         // other date is written as four-digit year, month and day joined by hyphens.
         get
         {
            if (dEmi != DateTime.MinValue)
               return string.Format("{0:yyyy-MM-dd}", dEmi);
            else
               return null;
         }
         // Reading is handed to FormatoDataHora.FormatarData, passing the same hyphen separator
         // the getter writes.
         set
         {
            dEmi = FormatoDataHora.FormatarData(value, '-');
         }
      }

      /// <summary>
      /// M11-Valor da BC ICMS
      /// </summary>
      [XmlIgnore]
      public decimal vBC
      {
         get;
         set;
      }

      [XmlElement(ElementName = "vBC")]
      public string stringvBC
      {
         // Always written, unlike the optional weight: zero becomes "0.00", and 99.999 rounds to
         // "100.00".
         get
         {
            return vBC.ToString("F2", CultureInfo.InvariantCulture);
         }
         // Parsing accepts only digits and one decimal point, so a negative value or a comma
         // separator in the XML throws a FormatException; the other ICMS and total setters below
         // follow the same rule.
         set
         {
            vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      /// <summary>
      /// M12-Valor Total do ICMS
      /// </summary>
      [XmlIgnore]
      public decimal vICMS
      {
         get;
         set;
      }

      [XmlElement(ElementName = "vICMS")]
      public string stringvICMS
      {
         get
         {
            return vICMS.ToString("F2", CultureInfo.InvariantCulture);
         }
         set
         {
            vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      /// <summary>
      /// M13-Valor do BC do ICMS ST
      /// </summary>
      [XmlIgnore]
      public decimal vBCST
      {
         get;
         set;
      }

      [XmlElement(ElementName = "vBCST")]
      public string stringvBCST
      {
         // vBCST, like vBC and vICMS, is written even when zero, so the element is present on
         // every serialized invoice.
         get
         {
            return vBCST.ToString("F2", CultureInfo.InvariantCulture);
         }
         set
         {
            vBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      /// <summary>
      /// M14-Valor do ICMS ST
      /// </summary>
      [XmlIgnore]
      public decimal vST
      {
         get;
         set;
      }

      [XmlElement(ElementName = "vST")]
      public string stringvST
      {
         get
         {
            return vST.ToString("F2", CultureInfo.InvariantCulture);
         }
         set
         {
            vST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      /// <summary>
      /// M15-Valor Total dos Produtos
      /// </summary>
      [XmlIgnore]
      public decimal vProd
      {
         get;
         set;
      }

      [XmlElement(ElementName = "vProd")]
      public string stringvProd
      {
         get
         {
            return vProd.ToString("F2", CultureInfo.InvariantCulture);
         }
         set
         {
            vProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      /// <summary>
      /// M16-Valor Total da NF
      /// </summary>
      [XmlIgnore]
      public decimal vNF
      {
         get;
         set;
      }

      [XmlElement(ElementName = "vNF")]
      public string stringvNF
      {
         // vNF is held apart from vProd; nothing here checks that the invoice total agrees with
         // the product total or the taxes.
         get
         {
            return vNF.ToString("F2", CultureInfo.InvariantCulture);
         }
         set
         {
            vNF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      /// <summary>
      /// M17-CFOP Predominante
      /// </summary>
      [XmlElement(ElementName = "nCFOP")]
      public int nCFOP
      {
         get;
         set;
      }

      /// <summary>
      ///  M18-Peso Total em Kg
      /// </summary>
      [XmlIgnore]
      public decimal nPeso
      {
         get;
         set;
      }

      [XmlElement(ElementName = "nPeso")]
      public string stringnPeso
      {
         // Weight uses three decimals, e.g. 1500.5 becomes "1500.500", and only a positive weight
         // is written; zero leaves nPeso out.
         get
         {
            if (nPeso > 0)
               return nPeso.ToString("F3", CultureInfo.InvariantCulture);

            return null;
         }
         set
         {
            nPeso = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      /// <summary>
      /// M20-PIN SUFRAMA
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "PIN")]
      public string PIN
      {
         get;
         set;
      }

      /// <summary>
      /// M21-Previsão de Entrega
      /// </summary>
      [XmlIgnore]
      public DateTime dPrev
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlElement(ElementName = "dPrev")]
      public string stringdPrev
      {
         // Same rule as the issue date: MinValue means no forecast and leaves dPrev out.
         get
         {
            if (dPrev != DateTime.MinValue)
               return string.Format("{0:yyyy-MM-dd}", dPrev);
            else
               return null;
         }
         set
         {
            dPrev = FormatoDataHora.FormatarData(value, '-');
         }
      }

      /// <summary>
      /// M21-Informações das Unidades de Carga
      /// </summary>
      [XmlElement(ElementName = "infUnidCarga")]
      public List<InfUnidCarga> InfUnidCarga
      {
         get;
         set;
      }

      /// <summary>
      /// M22-Informações das Unidades de Transporte.
      /// </summary>
      [XmlElement(ElementName = "infUnidTransp")]
      public List<InfUnidTransp> InfUnidTransp
      {
         get;
         set;
      }

      /// <summary>
      /// Returns an instance with all numbers at zero, both dates at MinValue and every text and
      /// list null. Unset dates and weight are therefore omitted, while the monetary fields are
      /// written as "0.00".
      /// </summary>
      public static InfNF Criar()
      {
         return new InfNF();
      }

      /// <summary>
      /// Text fields go through LimparEspacos before being stored, as ComModelo and ComSerie also
      /// do.
      /// </summary>
      public InfNF ComPin(string pin)
      {
         PIN = pin.LimparEspacos();

         return this;
      }

      public InfNF ComDataPrevisao(DateTime dataPrevisao)
      {
         dPrev = dataPrevisao;

         return this;
      }

      public InfNF ComDataEmissao(DateTime dataEmissao)
      {
         dEmi = dataEmissao;

         return this;
      }

      public InfNF ComModelo(string modelo)
      {
         mod = modelo.LimparEspacos();

         return this;
      }

      /// <summary>
      /// The parameter shadows the property, so this.serie is needed to assign the property rather
      /// than the argument.
      /// </summary>
      public InfNF ComSerie(string serie)
      {
         this.serie = serie.LimparEspacos();

         return this;
      }

      /// <summary>
      /// The number is stored as its decimal digit string, e.g. 1234 becomes "1234", with no
      /// padding.
      /// </summary>
      public InfNF ComNumero(long numero)
      {
         nDoc = numero.ToString();

         return this;
      }

      public InfNF ComValorBaseCalculoIcms(decimal valorBaseCalculoIcms)
      {
         vBC = valorBaseCalculoIcms;

         return this;
      }

      public InfNF ComValorTotalIcms(decimal valorTotalIcms)
      {
         vICMS = valorTotalIcms;

         return this;
      }

      public InfNF ComValorBaseCalculoIcmsSt(decimal valorBaseCalculoIcmsSt)
      {
         vBCST = valorBaseCalculoIcmsSt;

         return this;
      }

      public InfNF ComValorTotalIcmsSt(decimal valorTotalIcmsSt)
      {
         vST = valorTotalIcmsSt;

         return this;
      }

      public InfNF ComValorTotalProdutos(decimal valorTotalProdutos)
      {
         vProd = valorTotalProdutos;

         return this;
      }

      public InfNF ComValorTotalNota(decimal valorTotalNota)
      {
         vNF = valorTotalNota;

         return this;
      }

      /// <summary>
      /// The CFOP is kept as an int and written as plain digits, so an unset value serializes as 0
      /// rather than being omitted.
      /// </summary>
      public InfNF ComCfopPredominante(int cfopPredominante)
      {
         nCFOP = cfopPredominante;

         return this;
      }

      /// <summary>
      /// Passing zero or a negative weight keeps nPeso out of the XML, since the string twin writes
      /// only positive values.
      /// </summary>
      public InfNF ComPesoTotal(Decimal pesoTotal)
      {
         nPeso = pesoTotal;

         return this;
      }
   }
}
