/*
 * Freight-nature codes covering sales, purchases and transfers between the entity's
 * establishments.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    public enum NaturezaFrete
    {
        OperacoesVendasComOnusSuportadoPeloEstabelecimentoVendedor = 0,
        
        OperacoesVendasComOnusSuportadoPeloAdquirente = 1,
        
        OperacoesComprasGeradoresCredito = 2,
        
        OperacoesComprasNaoGeradoresCredito = 3,
        
        TransferenciaProdutosAcabadosEntreEstabelecimentosDaPessoaJuridica = 4,
        
        TransferenciaProdutosEmElaboracaoEntreEstabelecimentosDaPessoaJuridica = 5,
        
        /// <summary>
        /// Outras jumps to 9, so 6 to 8 have no named member.
        /// </summary>
        Outras = 9
    }
}
