/*
 * Holds one accumulated stock-history row for a product or service: movement type, quantity,
 * total, last movement date and descriptive fields. The full constructor sets every property at
 * once. The parameterless constructor leaves all properties at their defaults, and subclasses then
 * fill the descriptive fields through their protected setters.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class HistoricoAcumuladoProdutoServico
    {
        public virtual string TipoMovimentacao { get; }
        public virtual decimal Quantidade { get; }
        public virtual decimal Total { get; }
        public virtual DateTime DataUltimaMovimentacao { get; }
        /// <summary>
        /// These four properties have protected setters so a subclass can fill them after
        /// construction, as HistoricoEstoqueAcumuladoProduto.ComProduto does for Descricao,
        /// CodigoInterno and UnidadeMedida.
        /// </summary>
        public virtual string Descricao { get; protected set; }
        public virtual string CodigoInterno { get; protected set; }
        public virtual string UnidadeMedida { get; protected set; }
        public virtual string TabelaPreco { get; protected set; }

        public HistoricoAcumuladoProdutoServico()
        {
        }

        public HistoricoAcumuladoProdutoServico(
            int tipoMovimentacao,
            decimal quantidade,
            decimal total,
            DateTime dataUltimaMovimentacao,
            string descricao,
            string codigoInterno,
            string unidadeMedida,
            string tabelaPreco)
        {
            // The numeric movement code is not stored; only the text returned by
            // ObterDescricaoTipoMovimentacao is kept.
            this.TipoMovimentacao = TiposMovimentacaoEstoqueQuantidade.ObterDescricaoTipoMovimentacao(tipoMovimentacao);
            this.Quantidade = quantidade;
            this.Total = total;
            this.DataUltimaMovimentacao = dataUltimaMovimentacao;
            this.Descricao = descricao;
            this.CodigoInterno = codigoInterno;
            this.UnidadeMedida = unidadeMedida;
            this.TabelaPreco = tabelaPreco;
        }
    }
}
