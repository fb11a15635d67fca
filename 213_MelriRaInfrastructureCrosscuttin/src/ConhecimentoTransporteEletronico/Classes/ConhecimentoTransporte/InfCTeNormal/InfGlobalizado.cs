/*
 * Holds the free-text note of a globalized CTe, built through Criar and ComObservacaoGlobalizado.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
   public class InfGlobalizado
   {
      /// <summary>
      /// I08-Conteúdo transportado
      /// </summary>
      [XmlElement(ElementName = "xObs")]
      public string xObs
      {
         get;
         set;
      }


      public static InfGlobalizado Criar()
      {
         return new InfGlobalizado();
      }

      public InfGlobalizado ComObservacaoGlobalizado(string informacaoGlobalizado)
      {
         // Trim runs after the character and accent removal, so any edge whitespace those steps
         // leave is gone before IsEmptyUseNull checks the result.
         xObs = informacaoGlobalizado.LimparEspacos().RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().Trim();

		   xObs = xObs.IsEmptyUseNull();

		   return this;
      }

   }
}
