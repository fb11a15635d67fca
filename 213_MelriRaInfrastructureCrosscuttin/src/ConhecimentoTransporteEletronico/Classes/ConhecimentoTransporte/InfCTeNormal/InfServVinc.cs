/*
 * Holds the list of linked CTes, each written as a repeated infCTeMultimodal element.
 * ComInfCTeMultimodal stores the given list by reference and returns the same instance.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
   public class InfServVinc
   {
      //T15-Informações do(s) CTe(s) Multimodal/Subcontratação do serviço deste conhecimento.
      [XmlElement(ElementName = "infCTeMultimodal")]
      public List<InfCTeMultimodal> InfCTeMultimodal
      {
         get;
         set;
      }

      public static InfServVinc Criar()
      {
         return new InfServVinc();
      }

      public InfServVinc ComInfCTeMultimodal(List<InfCTeMultimodal> infCTeMultimodal)
      {
         InfCTeMultimodal = infCTeMultimodal;

         return this;
      }
   }
}
