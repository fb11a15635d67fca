/*
 * Groups the sections of a normal CTe: cargo, documents, previous documents, modal, new vehicles,
 * billing, substitution, globalized and linked-service data. XmlSerializer writes each section as
 * its own child element. A caller starts from Criar and chains the Com methods. Each one assigns
 * one property and returns the same instance, so the calls can come in any order, and a later call
 * for the same section replaces the earlier value. A section left null is left out of the XML.
 * VeicNovos and Cobr have no Com method here and are assigned through their properties.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.Cobrancas;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfCteSubs;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
   public class InfCTeNorm
   {
      /// <summary>
      /// Informações da carga do CTe
      /// </summary>
      [XmlElement(ElementName = "infCarga")]
      public InfCarga InformacaoCarga
      {
         get;
         set;
      }

      /// <summary>
      /// Informações dos documentos do CTe
      /// </summary>
      [XmlElement(ElementName = "infDoc")]
      public InfDoc InformacaoDocumento
      {
         get;
         set;
      }


      /// <summary>
      /// Documentos anteriores do CTe
      /// </summary>
      [XmlElement(ElementName = "docAnt")]
      public DocAnt DocumentoAnterior
      {
         get;
         set;
      }

      /// <summary>
      /// Informações do Modal do CTe
      /// </summary>
      [XmlElement(ElementName = "infModal")]
      public InfModal InformacaoModal
      {
         get;
         set;
      }

      /// <summary>
      /// Informações dos veiculos novos do CTe
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "veicNovos")]
      public List<VeicNovos> VeicNovos
      {
         get;
         set;
      }

      /// <summary>
      /// Informações das cobranças do CTe
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "cobr")]
      public Cobr Cobr
      {
         get;
         set;
      }

      /// <summary>
      /// Informações do CTe de substituição
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "infCteSub")]
      public InfCteSub InformacaoCteSubstituicao
      {
         get;
         set;
      }

      /// <summary>
      /// Informações globalizadas do CTe
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "infGlobalizado")]
      public InfGlobalizado InformacaoGlobalizado
      {
         get;
         set;
      }

      /// <summary>
      /// Informações adicional de serviço multimodal
      /// </summary>
      [System.Xml.Serialization.XmlElement(ElementName = "infServVinc")]
      public InfServVinc InfServVinc
      {
         get;
         set;
      }

      /// <summary>
      /// Returns an empty instance with every section null; nothing is filled in until the Com
      /// methods run.
      /// </summary>
      public static InfCTeNorm Criar()
      {
         return new InfCTeNorm();
      }

      /// <summary>
      /// Stores the reference as given, so later changes to the passed InfCarga show up in this
      /// CTe's serialized output.
      /// </summary>
      public InfCTeNorm ComInformacaoCarga(InfCarga informacaoCarga)
      {
         InformacaoCarga = informacaoCarga;

         return this;
      }

      public InfCTeNorm ComInformacaoDocumento(InfDoc informacaoDocumento)
      {
         InformacaoDocumento = informacaoDocumento;

         return this;
      }

      public InfCTeNorm ComDocumentoAnterior(DocAnt documentoAnterior)
      {
         DocumentoAnterior = documentoAnterior;

         return this;
      }

      /// <summary>
      /// The InfModal given here decides, through the runtime type of its Modal, which modal
      /// element appears inside infModal.
      /// </summary>
      public InfCTeNorm ComInformacaoModal(InfModal informacaoModal)
      {
         InformacaoModal = informacaoModal;

         return this;
      }

      public InfCTeNorm ComInformacaoCteSubstituicao(InfCteSub informacaoCteSubstituicao)
      {
         InformacaoCteSubstituicao = informacaoCteSubstituicao;

         return this;
      }

      public InfCTeNorm ComInformacaoGlobalizado(InfGlobalizado informacaoGlobalizado)
      {
         InformacaoGlobalizado = informacaoGlobalizado;

         return this;
      }

      /// <summary>
      /// Sets the infServVinc section, whose InfCTeMultimodal list carries the keys of linked CTes.
      /// </summary>
      public InfCTeNorm ComInformacaoServicoMultimodal(InfServVinc infServVinc)
      {
         InfServVinc = infServVinc;

         return this;
      }
   }
}
