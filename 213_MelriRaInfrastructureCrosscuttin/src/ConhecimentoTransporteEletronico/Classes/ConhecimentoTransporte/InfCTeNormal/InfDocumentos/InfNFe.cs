/*
 * Describes one electronic invoice referenced by the CTe through its access key, with an optional
 * SUFRAMA PIN, a forecast delivery date, and cargo and transport units. The series and number are
 * not stored: they are cut from Chave on each read and are not serialized.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfDocumentos
{
   public class InfNFe
   {
      /// <summary>
      /// N03-Chave de Acesso da NF-e
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "chave")]
      public string Chave
      {
         get;
         set;
      }

      /// <summary>
      /// N06-PIN SUFRAMA
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "PIN")]
      public string Pin
      {
         get;
         set;
      }

      /// <summary>
      /// N07-Data prevista da entrega
      /// </summary>
      [XmlIgnore]
      public DateTime DataPrevisao
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlElement(ElementName = "dPrev")]
      public string stringdPrev
      {
         // DateTime.MinValue marks an unset forecast and omits dPrev; any other date is written as
         // year, month and day joined by hyphens.
         get
         {
            if (DataPrevisao != DateTime.MinValue)
               return string.Format("{0:yyyy-MM-dd}", DataPrevisao);
            else
               return null;
         }
         set
         {
            DataPrevisao = FormatoDataHora.FormatarData(value, '-');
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
      [XmlElement("infUnidTransp")]
      public List<InfUnidTransp> InfUnidTransp
      {
         get;
         set;
      }

      [XmlIgnore]
      public string Serie
      {
         get
         {
            // Takes three characters at offset 22 of Chave through HelperString.CopiarTexto. In
            // the standard 44-digit NF-e access key, the series sits at that position, after
            // state, year-month, CNPJ and model.
            return HelperString.CopiarTexto(Chave, 22, 3, true);
         }
      }

      [XmlIgnore]
      public string Numero
      {
         get
         {
            // Takes the nine characters after the series, starting at offset 25, where the access
            // key holds the invoice number.
            return HelperString.CopiarTexto(Chave, 25, 9, true);
         }
      }

      public static InfNFe Criar()
      {
         return new InfNFe();
      }

      /// <summary>
      /// Serie and Numero are cut from this key, so they carry values only once ComChave or the
      /// chave element has set it.
      /// </summary>
      public InfNFe ComChave(string chave)
      {
         Chave = chave.LimparEspacos();

         return this;
      }

      public InfNFe ComPin(string pin)
      {
         Pin = pin.LimparEspacos();

         return this;
      }

      public InfNFe ComDataPrevisao(DateTime dataPrevisao)
      {
         DataPrevisao = dataPrevisao;

         return this;
      }
   }
}
