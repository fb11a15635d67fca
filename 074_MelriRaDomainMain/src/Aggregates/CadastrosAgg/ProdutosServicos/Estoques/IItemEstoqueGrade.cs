/*
 * Extends a stock item with grid traits from IItemEstoque and IGrade: a barcode, a row and column
 * position, and a validation step used before billing.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public interface IItemEstoqueGrade : IItemEstoque, IGrade
    {
        string CodigoBarras { get; }
        LinhaColuna Coluna { get; }
        LinhaColuna Linha { get; }
        /// <summary>
        /// Returns an IItemEstoqueGrade instead of void, so callers should keep the returned
        /// instance; whether it is the same object is up to the implementation.
        /// </summary>
        IItemEstoqueGrade AtualizarCodigoBarras(string codigoBarras);
        /// <summary>
        /// Returns void, so a rejected quantity can only be reported by throwing or by a side
        /// effect. The two flags let the caller relax or skip the balance check.
        /// </summary>
        void ValidarQuantidadeFaturar(decimal estoqueMovimentacaoQuantidade, bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo);
    }
}
