/*
 * Plain value holder pairing a stock's ObjectId with four decimal totals: entries, exits, initial
 * and composition quantities, fixed once constructed.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class EstoqueQuantidadeMovimentada
    {
        /// <summary>
        /// Copies each argument into its matching get-only property, the only place besides a
        /// constructor where they can be assigned.
        /// </summary>
        public EstoqueQuantidadeMovimentada(ObjectId estoqueReferencia, decimal quantidadeEntrada, decimal quantidadeSaida, decimal quantidadeInicial, decimal quantidadeComposicao)
            : base()
        {
            this.EstoqueReferencia = estoqueReferencia;
            this.QuantidadeEntrada = quantidadeEntrada;
            this.QuantidadeSaida = quantidadeSaida;
            this.QuantidadeInicial = quantidadeInicial;
            this.QuantidadeComposicao = quantidadeComposicao;
        }

        /// <summary>
        /// Leaves every property at its type default, so each decimal total reads as zero.
        /// </summary>
        public EstoqueQuantidadeMovimentada()
            : base()
        {
        }

        public virtual ObjectId EstoqueReferencia { get; }
        public virtual decimal QuantidadeEntrada { get; }
        public virtual decimal QuantidadeSaida { get; }
        public virtual decimal QuantidadeInicial { get; }
        public virtual decimal QuantidadeComposicao { get; }
    }
}
