/*
 * Describes one cargo quantity line: unit code, measure type and amount, with the amount written
 * through a string twin.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
   public class InfQ
   {
      [XmlElement(ElementName = "cUnid")]
      public string CodigoUnidadeMedida
      {
         get;
         set;
      }

      [XmlElement(ElementName = "tpMed")]
      public string TipoMedida
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlIgnore]
      public decimal QuantidadeCarga
      {
         get;
         set;
      }

      [XmlElement(ElementName = "qCarga")]
      public string stringqCarga
      {
         // Always written with four decimals, e.g. 2.5 becomes "2.5000", even when the amount is
         // zero.
         get
         {
            return QuantidadeCarga.ToString("F4", CultureInfo.InvariantCulture);
         }
         set
         {
            QuantidadeCarga = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      public static InfQ Criar()
      {
         return new InfQ();
      }

      /// <summary>
      /// InfCarga matches this code against enum values padded to two digits, so a line stored as
      /// "1" instead of "01" adds nothing to its weight, cubage or volume totals.
      /// </summary>
      public InfQ ComCodigoUnidadeMedida(string codigoUnidadeMedida)
      {
         CodigoUnidadeMedida = codigoUnidadeMedida.LimparEspacos();

         return this;
      }

      public InfQ ComTipoMedida(string tipoMedida)
      {
         TipoMedida = tipoMedida.LimparEspacos();

         return this;
      }

      public InfQ ComQuantidadeCarga(decimal quantidadeCarga)
      {
         QuantidadeCarga = quantidadeCarga;

         return this;
      }
   }
}
