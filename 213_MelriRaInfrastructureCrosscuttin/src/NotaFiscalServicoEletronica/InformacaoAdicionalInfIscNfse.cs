/*
 * Holds the additional-information text for the InfIscNfse layout, set through Criar and
 * ComObservacao. Obter renders it as INCLUIRINFADIC, infAdic=text and SALVARINFADIC.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class InformacaoAdicionalInfIscNfse
    {
        private InformacaoAdicionalInfIscNfse()
        {

        }

        public static InformacaoAdicionalInfIscNfse Criar()
        {
            return new InformacaoAdicionalInfIscNfse();
        }

        public InformacaoAdicionalInfIscNfse ComObservacao(string observacao)
        {
            // Stores the result of HelperString.CopiarTexto for the observation and 256.
            infAdic = HelperString.CopiarTexto(observacao, 256);
            return this;
        }

        public string infAdic { get; protected set; }

        public IEnumerable<string> Obter()
        {
            var linhasInformacaoAdicionalTxt = new List<string>() { "INCLUIRINFADIC" };
            // infAdic is the only public property, giving a three-line block. If it was never set,
            // the middle line is "infAdic=".
            foreach (var prop in GetType().GetProperties().ToList())
            {
                linhasInformacaoAdicionalTxt.Add($"{prop.Name}={prop.GetValue(this)}");
            }
            linhasInformacaoAdicionalTxt.Add("SALVARINFADIC");

            return linhasInformacaoAdicionalTxt;
        }
    }
}
