/*
 * Folds a group of stock quantity movements into one read-only history row. The constructor sums
 * the signed quantities and net totals over the whole group and keeps their absolute values for
 * display. It takes the movement description, emission date and unit price from the first entry
 * only. The summed quantity's sign is kept privately so TipoMovimento can label the row as
 * outgoing or incoming, and situation code 4 gives an empty label.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class HistoricoEstoqueMovimentacao
    {
        private readonly int codigoSituacao;
        private readonly decimal quantidadeComSinal;
        private readonly decimal quantidade;
        private readonly decimal total;
        private readonly long numero;
        private readonly string nomePessoa;
        private string situacao;
        private readonly string tipoMovimentacao;
        private readonly DateTime dataEmissao;
        private readonly decimal preco;

        public HistoricoEstoqueMovimentacao(IEnumerable<EstoqueQuantidadeMovimentacao> estoquesQuantidadesMovimentacao, long numero, string nomePessoa,
            string situacao, int codigoSituacao)
        {
            this.codigoSituacao = codigoSituacao;
            this.numero = numero;
            this.nomePessoa = nomePessoa;
            this.Situacao = situacao;
            // FirstOrDefault returns null for an empty sequence, so reading its members requires
            // at least one movement in the group.
            this.tipoMovimentacao = estoquesQuantidadesMovimentacao.FirstOrDefault().TipoMovimentacaoDescricao;
            this.quantidadeComSinal = estoquesQuantidadesMovimentacao.Sum(x => x.Quantidade);
            // Example: movements of -3 and -2 sum to -5; quantidadeComSinal keeps -5 for
            // TipoMovimento and quantidade stores 5.
            this.quantidade = this.quantidadeComSinal < 0 ? this.quantidadeComSinal * -1 : this.quantidadeComSinal;
            var totalLiquido = estoquesQuantidadesMovimentacao.Sum(x => x.TotalLiquido);
            // Only the absolute net total is stored, so its sign is not kept anywhere.
            this.total = totalLiquido < 0 ? totalLiquido * -1 : totalLiquido;
            this.dataEmissao = estoquesQuantidadesMovimentacao.FirstOrDefault().DataEmissao;
            this.preco = estoquesQuantidadesMovimentacao.FirstOrDefault().PrecoUnitario;
        }

        /// <summary>
        /// Leaves every field at its default: zero quantities, total and price, and null strings.
        /// </summary>
        public HistoricoEstoqueMovimentacao()
        {
        }

        public virtual decimal Quantidade
        {
            get
            {
                return this.quantidade;
            }
        }

        public virtual decimal Total
        {
            get
            {
                return this.total;
            }
        }

        public virtual long Numero
        {
            get
            {
                return this.numero;
            }
        }

        public virtual string NomePessoa
        {
            get
            {
                return this.nomePessoa;
            }
        }

        public virtual string Situacao
        { 
            get
            {
                return situacao;
            }
            set
            {
                this.situacao = value;
            }

        }

        public virtual string TipoMovimento 
        {
            get
            {
                // Situation code 4 blanks the label; otherwise a negative summed quantity reads as
                // Saída, and zero or positive reads as Entrada.
                if (this.codigoSituacao == 4) return string.Empty;
                return this.quantidadeComSinal < 0 ? "Saída" : "Entrada";
            }
        }

        public virtual string TipoMovimentacaoDescricao
        {
            get
            {
                return this.tipoMovimentacao;
            }
        }

        public virtual DateTime DataEmissao
        {
            get
            {
                return this.dataEmissao;
            }
        }

        public virtual decimal Preco
        {
            get
            {
                return this.preco;
            }
        }
    }
}
