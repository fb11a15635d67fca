/*
 * Wraps the transport-mode details of a CTe: the versaoModal attribute and one Modal object.
 * XmlSerializer picks the child element from the Modal's runtime type, so a Rodo is written as
 * rodo, an Aereo as aereo, and so on for the six listed types. Reading maps each element name back
 * to its type. RNTRC is a read-only shortcut into the road modal.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
   [Serializable]
   [XmlRoot(ElementName = "InfModal", Namespace = "http://www.portalfiscal.inf.br/cte")]
   public class InfModal
   {
      [XmlAttribute(AttributeName = "versaoModal")]
      public string VersaoModal
      {
         get;
         set;
      }

      [XmlElement(Type = typeof(Rodo), ElementName = "rodo", Namespace = "http://www.portalfiscal.inf.br/cte")]
      [XmlElement(Type = typeof(Aereo), ElementName = "aereo", Namespace = "http://www.portalfiscal.inf.br/cte")]
      [XmlElement(Type = typeof(Aquav), ElementName = "aquav", Namespace = "http://www.portalfiscal.inf.br/cte")]
      [XmlElement(Type = typeof(Ferrov), ElementName = "ferrov", Namespace = "http://www.portalfiscal.inf.br/cte")]
      [XmlElement(Type = typeof(Duto), ElementName = "duto", Namespace = "http://www.portalfiscal.inf.br/cte")]
      [XmlElement(Type = typeof(Multimodal), ElementName = "multimodal", Namespace = "http://www.portalfiscal.inf.br/cte")]
      public Modal Modal
      {
         get;
         set;
      }

      [System.Xml.Serialization.XmlIgnore]
      public string RNTRC
      {
         // Returns the Rodo's Rntrc when HelperObject.To<Rodo> yields a Rodo, and an empty string
         // otherwise, including when either the conversion result or Rntrc is null.
         get
         {
            return HelperObject.To<Rodo>(Modal)?.Rntrc ?? string.Empty;
         }
      }

      public static InfModal Criar()
      {
         return new InfModal();
      }

      public InfModal ComVersaoModal(string versaoModal)
      {
         VersaoModal = versaoModal.LimparEspacos();

         return this;
      }

      public InfModal ComModal(Modal modal)
      {
         Modal = modal;

         return this;
      }


   }
}
