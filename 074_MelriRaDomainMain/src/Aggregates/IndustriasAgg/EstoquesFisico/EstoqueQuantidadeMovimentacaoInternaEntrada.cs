/*
 * Marks a stock quantity as the entry side of an internal movement; ToString returns a fixed
 * label.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico {
    public class EstoqueQuantidadeMovimentacaoInternaEntrada : EstoqueQuantidade {
        /// <summary>
        /// Read by MovimentacaoInternaReferencia on EstoqueFisicoQuantidadeItem.
        /// </summary>
        public virtual ObjectId EstoqueFisicoMovimentacaoInternaReferencia { get; protected set; }

        public override string ToString() {
            return "Movimentação interna de entrada";
        }

        public EstoqueQuantidadeMovimentacaoInternaEntrada() {
        }
    }
}
