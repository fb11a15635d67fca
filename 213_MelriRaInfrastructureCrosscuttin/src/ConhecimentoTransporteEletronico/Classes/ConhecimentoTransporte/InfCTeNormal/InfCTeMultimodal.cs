/*
 * Holds the access key of a linked CTe, built through Criar and ComChave, and written as the
 * chCTeMultimodal element inside each list entry of InfServVinc.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
   public class InfCTeMultimodal
   {
      //XSD-TYPE:44B - Chave de acesso do CTe.
      [XmlElement(ElementName = "chCTeMultimodal")]
      public string chCTeMultimodal
      {
         get;
         set;
      }

      public static InfCTeMultimodal Criar()
      {
         return new InfCTeMultimodal();
      }

      public InfCTeMultimodal ComChave(string chave)
      {
         chCTeMultimodal = Helper.HelperString.LimparEspacos(chave);

         return this;
      }

   }
}
