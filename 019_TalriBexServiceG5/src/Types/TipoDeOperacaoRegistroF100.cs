/*
 * Three PIS/Pasep and Cofins operation kinds valued 0 to 2 in declaration order.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeOperacaoRegistroF100
    {
        AquisicaoCustosDespesaEncargosReceitasSujeitaIncidenciaCreditoPisPasepCofins,
        ReceitaAuferidaSujeitaPagamentoContribuicaoPisPasepCofins,
        ReceitaAuferidaNaoSujeitaPagamentoContribuicaoPisPasepCofins
    }
}
