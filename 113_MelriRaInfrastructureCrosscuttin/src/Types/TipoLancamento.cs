/*
 * Lists the entry kinds in the digital cash book; values 1 to 3 carry Portuguese Descricao labels.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types
{
    /// <summary>
    /// Representa o tipo de lançamento no Livro Caixa Digital.
    /// </summary>
    public enum TipoLancamento
    {
        [Descricao("Receita de Atividade Rural")]
        ReceitaAtividadeRural = 1,
        [Descricao("Despesas de custeio e investimentos")]
        DespesasCusteioInvestimentos = 2,
        [Descricao("Receita de produtos entregues no ano referente a adiantamento de recursos financeiros")]
        ReceitaProdutosEntreguesAnoReferenteAdiantamentoRecursosFinanceiros = 3,
        /// <summary>
        /// Here Outros is 0, the default of an unassigned field, and has no label.
        /// </summary>
        Outros = 0
    }
}
