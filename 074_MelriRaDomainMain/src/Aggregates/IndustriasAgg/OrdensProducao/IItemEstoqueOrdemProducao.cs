/*
 * Extends IItemEstoqueFisicoOrdemProducao with a code, a description, a unit, a quantity and a
 * unit value, the company Estoque, a report text and CriarQuantidadesEfetivar.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    using CadastrosAgg.ProdutosServicos.Estoques;
    using Infrastructure.Crosscutting.ValueObject.IndustriasVO.OrdensProducao;

    public interface IItemEstoqueOrdemProducao : IItemEstoqueFisicoOrdemProducao
    {
        string CodigoInterno { get; }

        string ProdutoDescricao { get; }

        string UnidadeMedida { get; }

        decimal Quantidade { get; }

        Estoque EstoqueProdutoEmpresa { get; }

        void CriarQuantidadesEfetivar();

        /// <summary>
        /// A property despite its method-like name.
        /// </summary>
        string ToTextRelatorio { get; }

        decimal ValorUnitario { get; }
    }
}
