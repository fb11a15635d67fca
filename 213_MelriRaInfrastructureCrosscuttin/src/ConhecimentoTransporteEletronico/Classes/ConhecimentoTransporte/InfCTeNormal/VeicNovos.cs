using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
   /// <summary>
   /// One new vehicle carried as cargo.
   /// </summary>
   public class VeicNovos
   {
      /// <summary>
      /// XSD-TYPE:35N - Chassi do veículo. I14
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "chassi")]
      public string chassi
      {
         get;
         set;
      }

      /// <summary>
      /// XSD-TYPE:TCor - Código da Cor: Tabela RENAVAM. I15
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "cCor")]
      public string cCor
      {
         get;
         set;
      }

      /// <summary>
      /// XSD-TYPE:40C - Código da Cor Texto: Caso não exista insira no mínimo 3 caracteres * I16
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "xCor")]
      public string xCor
      {
         get;
         set;
      }

      /// <summary>
      /// XSD-TYPE:TCodigoMarcaModelo - Cod. de Marca Modelo do Veículo ("Tabela de Marca/Modelo de Veículos Transportados", disponível para download no portal) I17
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "cMod")]
      public string cMod
      {
         get;
         set;
      }

      /// <summary>
      /// I18-Valor Unitário do Veículo
      /// </summary>
      [XmlIgnore]
      public decimal vUnit
      {
         get;
         set;
      }

      /// <summary>
      /// Always written with two decimals, so an unset value appears as "0.00".
      /// </summary>
      [XmlElement(ElementName = "vUnit")]
      public string stringvUnit
      {
         get
         {
            return vUnit.ToString("F2", CultureInfo.InvariantCulture);
         }
         set
         {
            // The parser takes no sign and no spaces, so a negative value in input XML throws
            // FormatException.
            vUnit = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }

      /// <summary>
      /// I19-Frete Unitário(Valor do frete dividido pela quantidade de unidades transportadas)
      /// </summary>
      [XmlIgnore]
      public decimal vFrete
      {
         get;
         set;
      }

      /// <summary>
      /// Always written, like vUnit. Zero is written as "0.00".
      /// </summary>
      [XmlElement(ElementName = "vFrete")]
      public string stringvFrete
      {
         get
         {
            return vFrete.ToString("F2", CultureInfo.InvariantCulture);
         }
         set
         {
            vFrete = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
         }
      }
   }
}
