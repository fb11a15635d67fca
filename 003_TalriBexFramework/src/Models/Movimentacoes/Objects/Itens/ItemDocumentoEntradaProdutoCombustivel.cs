/*
 * Models a fuel product entered through an inbound document. It is an entry product item with the
 * scale-relevance indicator fixed to NaoAplicavel, and it keeps a list of tank/quantity pairs that
 * callers fill one at a time after construction.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Tanques;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    /// <summary>
    /// Inherits the entry product behaviour, including the entry tax hooks and the complementary
    /// stock entries.
    /// </summary>
    public class ItemDocumentoEntradaProdutoCombustivel : ItemDocumentoEntradaProduto
    {
        public ItemDocumentoEntradaProdutoCombustivel(decimal quantidade, int decimaisQuantidade,
            decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional, decimal frete, decimal seguro, decimal totalLiquido, decimal totalBruto, System.DateTime dataHora,
            string observacao, int idProdutoServico, string ncmNbs, int idFatorConversao, bool cancelado, int cfop, string observacaoDigitada, 
            string codigoEspecificadorSubstituicaoTributaria) : 
            base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado,
                    outrasDespesasProporcional, frete, seguro, totalLiquido, totalBruto, dataHora, observacao, idProdutoServico, ncmNbs, idFatorConversao,
                    cancelado, cfop, observacaoDigitada, codigoEspecificadorSubstituicaoTributaria, TipoIndicadorEscalaRelevante.NaoAplicavel)
        {
            // The list is created in the constructor, so AdicionarTanqueCombustivel can append
            // right away without a null check.
            TanquesCombustivel=new List<TanqueCombustivel>();
        }

        /// <summary>
        /// Each call appends a new pair. Repeating an idTanque adds a second entry rather than
        /// merging the quantities.
        /// </summary>
        public void AdicionarTanqueCombustivel(int idTanque, decimal quantidade)
        {
            var lTanqueCombustivel = new TanqueCombustivel(idTanque, quantidade);
            TanquesCombustivel.Add(lTanqueCombustivel);
        }

        /// <summary>
        /// Get-only property: the list instance cannot be replaced, but its contents can be changed
        /// through the IList.
        /// </summary>
        public IList<TanqueCombustivel> TanquesCombustivel { get; }
    }
}
