/*
 * Holds the documents carried by the CTe as three lists: model 1 or 1-A invoices, electronic
 * invoices and other documents. XmlSerializer writes each list item as a repeated infNF, infNFe or
 * infOutros element with no wrapper, and a null list writes nothing. The Com methods store the
 * given lists by reference and return the same instance for chaining.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfDocumentos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
   public class InfDoc
   {
      //Informações das nota fiscal do modelo 1 ou 1-A.
      [XmlElement(ElementName = "infNF")]
      public List<InfNF> InfNF
      {
         get;
         set;
      }

      //Informações das nota fiscal eletrônica.
      [XmlElement(ElementName = "infNFe")]
      public List<InfNFe> InformacaoNFe
      {
         get;
         set;
      }

      //Informações dos outros documentos não existentes na especificação CTe.
      [XmlElement(ElementName = "infOutros")]
      public List<InfOutros> InfOutros
      {
         get;
         set;
      }

      public static InfDoc Criar()
      {
         return new InfDoc();
      }

      public InfDoc ComInformacaoNFe(List<InfNFe> informacaoNFe)
      {
         InformacaoNFe = informacaoNFe;

         return this;
      }

      public InfDoc ComInformacaoNF(List<InfNF> informacaoNF)
      {
         InfNF = informacaoNF;

         return this;
      }

      public InfDoc ComInformacaoOutros(List<InfOutros> informacaoOutros)
      {
         InfOutros = informacaoOutros;

         return this;
      }


   }
}
