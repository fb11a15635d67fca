/*
 * Builds the one-line e-Pharma closing request: the sequence number, then function "10", then
 * administrative code "20". Its reply is read as RetornoFechamento.
 */
using System.Collections.Generic;
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class FechamentoEPharma : ArquivoPbm<FechamentoEPharma, RetornoFechamento>
    {
        public override string Funcao => "10";

        public string CodigoFuncaoAdministrativa => "20";

        protected override IEnumerable<string> ObterArquivo()
        {
            return new List<string> { NumeroSequencial + Funcao + CodigoFuncaoAdministrativa };
        }
    }
}
