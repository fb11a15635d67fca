/*
 * Models the cargo section: total and insured cargo values, predominant product, other traits and
 * a list of quantity lines. Each decimal value is kept in an ignored property and reaches
 * XmlSerializer through a string twin that formats and parses with the invariant culture.
 * Read-only totals for gross weight, cubage and volumes are worked out on each read from the InfQ
 * lines by matching their unit codes. These totals are not written to the XML.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
   public class InfCarga
   {
      /// <summary>
      /// Valor Total da Carga;
      /// </summary>
      [System.Xml.Serialization.XmlIgnore]
      public decimal ValorCarga
      {
         get;
         set;
      }

      [XmlElement(ElementName = "vCarga")]
      public string stringvCarga
      {
         // Only positive values are written, e.g. 1234.5 becomes "1234.50"; zero or a negative
         // value returns null, so XmlSerializer omits vCarga.
         get
         {
            if (ValorCarga > 0)
               return ValorCarga.ToString("F2", CultureInfo.InvariantCulture);

            return null;
         }
         // Parsing allows only digits and a decimal point, so a sign, a thousands separator or
         // surrounding whitespace makes decimal.Parse throw a FormatException.
         set
         {
            ValorCarga = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      [XmlElement(ElementName = "proPred")]
      public string ProdutoPredominante
      {
         get;
         set;
      }

      [XmlElement(ElementName = "xOutCat")]
      public string OutrasCaracteristicas
      {
         get;
         set;
      }

      [XmlElement(ElementName = "infQ")]
      public List<InfQ> InformacaoQuantidade
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlIgnore]
      public decimal ValorCargaAverbacao
      {
         get;
         set;
      }

      [XmlElement(ElementName = "vCargaAverb")]
      public string stringvCargaAverb
      {
         // Same rule as vCarga: written with two decimals only when above zero, otherwise omitted.
         get
         {
            if (ValorCargaAverbacao > 0)
               return ValorCargaAverbacao.ToString("F2", CultureInfo.InvariantCulture);
            return null;
         }
         set
         {
            ValorCargaAverbacao = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      [System.Xml.Serialization.XmlIgnore]
      public Decimal PesoBruto
      {
         // Converts tonne lines to kilograms and adds the kilogram lines, comparing
         // CodigoUnidadeMedida to each unit's enum value padded to two digits. Example: a tonne
         // line of 2.5 and a kilogram line of 300 give 2500 + 300 = 2800. Lines in other units are
         // ignored. Every line needs a non-null CodigoUnidadeMedida, since Equals is called on it.
         get
         {
            return HelperIEnumerable.ToListEmptyWhenNull(InformacaoQuantidade)
                                    .Where(x => x.CodigoUnidadeMedida.Equals(((int)TpUnidade.Toneladas).ToString("00")))
                                    .Sum(x => x.QuantidadeCarga * 1000)
                 + HelperIEnumerable.ToListEmptyWhenNull(InformacaoQuantidade)
                                     .Where(x => x.CodigoUnidadeMedida.Equals(((int)TpUnidade.Quilogramas).ToString("00")))
                                     .Sum(x => x.QuantidadeCarga);
         }
      }

      [System.Xml.Serialization.XmlIgnore]
      public Decimal Cubagem
      {
         get
         {
            // Sums the quantities of lines whose code is the metres unit padded to two digits;
            // with no such line the result is 0.
            return HelperIEnumerable.ToListEmptyWhenNull(InformacaoQuantidade)
                                    .Where(x => x.CodigoUnidadeMedida.Equals(((int)TpUnidade.Metros).ToString("00")))
                                    .Sum(x => x.QuantidadeCarga);
         }
      }

      [System.Xml.Serialization.XmlIgnore]
      public Decimal QuantidadeVolumes
      {
         get
         {
            // Adds lines in litres, MMBTU and international units together, summing their raw
            // quantities with no conversion between those units.
            return HelperIEnumerable.ToListEmptyWhenNull(InformacaoQuantidade)
                                    .Where(x => x.CodigoUnidadeMedida.Equals(((int)TpUnidade.Litros).ToString("00")) ||
                                                x.CodigoUnidadeMedida.Equals(((int)TpUnidade.MMBTU).ToString("00")) ||
                                                x.CodigoUnidadeMedida.Equals(((int)TpUnidade.UnidadeInternacional).ToString("00")))
                                    .Sum(x => x.QuantidadeCarga);
         }
      }

      public static InfCarga Criar()
      {
         return new InfCarga();
      }

      public InfCarga ComValorCarga(Decimal valorCarga)
      {
         ValorCarga = valorCarga;

         return this;
      }

      public InfCarga ComProdutoPredominante(String produtoPredominante)
      {
         ProdutoPredominante = produtoPredominante.LimparEspacos();

         return this;
      }

      public InfCarga ComOutrasCaracteristicas(String outrasCaracteristicas)
      {
         OutrasCaracteristicas = outrasCaracteristicas.LimparEspacos();

         return this;
      }

      public InfCarga ComInformacaoQuantidade(List<InfQ> informacaoQuantidade)
      {
         InformacaoQuantidade = informacaoQuantidade;

         return this;
      }

      public InfCarga ComValorCargaAverbacao(Decimal valorCargaAverbacao)
      {
         ValorCargaAverbacao = valorCargaAverbacao;

         return this;
      }
   }
}
