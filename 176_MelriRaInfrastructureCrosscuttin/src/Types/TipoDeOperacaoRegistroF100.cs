/*
 * Operation types: credit-bearing acquisitions (0), and revenue subject (1) or not subject (2) to
 * PIS/Pasep and Cofins payment.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    public enum TipoDeOperacaoRegistroF100
    {
        AquisicaoCustosDespesaEncargosReceitasSujeitaIncidenciaCreditoPisPasepCofins = 0,
        
        ReceitaAuferidaSujeitaPagamentoContribuicaoPisPasepCofins = 1,
        
        ReceitaAuferidaNaoSujeitaPagamentoContribuicaoPisPasepCofins = 2
    }
}
