/*
 * Holds one raw-material row of a traceability report: the product, unit, quantity used, stock
 * text and the stock movement tied to it. Text setters reject null, so each text is at least
 * empty. When no movement is linked, the movement fields keep their defaults of zero and the
 * minimum date.
 */
using System;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao {
    public class RastreabilidadeOrdemProducaoItemMateriaPrimaDto {
        string produtoDescricao = string.Empty;
        public string ProdutoDescricao { get => produtoDescricao; set => produtoDescricao = value ?? throw new ArgumentNullException(nameof(ProdutoDescricao)); }

        string unidadeMedida = string.Empty;
        public string UnidadeMedida { get => unidadeMedida; set => unidadeMedida = value ?? throw new ArgumentNullException(nameof(UnidadeMedida)); }

        public decimal QuantidadeUtilizada { get; set; }

        string informacaoEstoque = string.Empty;
        public string InformacaoEstoque { get => informacaoEstoque; set => informacaoEstoque = value ?? throw new ArgumentNullException(nameof(informacaoEstoque)); }
        public long MovimentacaoNumero { get; set; }
        public DateTime MovimentacaoDataEmissao { get; set; } = DateTime.MinValue;

        string movimentacaoPessoaNome = string.Empty;
        public string MovimentacaoPessoaNome { get => movimentacaoPessoaNome; set => movimentacaoPessoaNome = value ?? throw new ArgumentNullException(nameof(MovimentacaoPessoaNome)); }

        string movimentacaoPessoaDocumento = string.Empty;
        public string MovimentacaoPessoaDocumento { get => movimentacaoPessoaDocumento; set => movimentacaoPessoaDocumento = value ?? throw new ArgumentNullException(nameof(movimentacaoPessoaDocumento)); }

        string movimentacaoTipo = string.Empty;
        public string MovimentacaoTipo { get => movimentacaoTipo; set => movimentacaoTipo = value ?? throw new ArgumentNullException(nameof(movimentacaoTipo)); }

        /// <summary>
        /// True only for a positive movement number. With the default 0, or any negative number,
        /// the row counts as having no movement, whatever the other movement fields hold.
        /// </summary>
        public bool PossuiMovimentacao => (MovimentacaoNumero > 0);
    }
}
