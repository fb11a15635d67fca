/*
 * Holds the additional-information text for the InfIsc layout, set through Criar and
 * ComObservacao. Obter renders it as INCLUIRINFADIC, infAdicionais=text and SALVARINFADIC.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class InformacaoAdicionalInfIsc
    {
        private InformacaoAdicionalInfIsc()
        {

        }

        public static InformacaoAdicionalInfIsc Criar()
        {
            return new InformacaoAdicionalInfIsc();
        }

        public InformacaoAdicionalInfIsc ComObservacao(string observacao)
        {
            // Stores the result of HelperString.CopiarTexto for the observation and 256.
            infAdicionais = HelperString.CopiarTexto(observacao, 256);
            return this;
        }

        public string infAdicionais { get; protected set; }
        
        public IEnumerable<string> Obter()
        {
            var linhasInformacaoAdicionalTxt = new List<string>() { "INCLUIRINFADIC" };
            // The only public property is infAdicionais, so the block has exactly three lines.
            // Without ComObservacao, the middle line reads "infAdicionais=".
            foreach (var prop in GetType().GetProperties().ToList())
            {
                linhasInformacaoAdicionalTxt.Add($"{prop.Name}={prop.GetValue(this)}");
            }
            linhasInformacaoAdicionalTxt.Add("SALVARINFADIC");

            return linhasInformacaoAdicionalTxt;
        }
    }
}
