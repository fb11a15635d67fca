/*
 * Stock-check report row for one product or service. It carries entry and exit movement histories,
 * a Rotatividade object, the stock record, quantity totals and a validity flag. Collections start
 * as empty sequences and objects as null-object instances, and Tipo defaults to Produto.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
#nullable disable
    public class RelatorioConferenciaEstoqueDto
    {
        private IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> _movimentacoesEntrada = Enumerable.Empty<HistoricoMovimentacaoProdutoServicoEmpresaDto>();
        private IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> _movimentacoesSaida = Enumerable.Empty<HistoricoMovimentacaoProdutoServicoEmpresaDto>();
        private RotatividadeDto _rotatividade = new RotatividadeDtoNull();
        private EstoqueDto _estoque = new EstoqueDtoNull();
        public TipoProdutoServico Tipo { get; set; } = TipoProdutoServico.Produto;
        private string _codigoInterno = string.Empty;
        private string _descricao = string.Empty;

        public IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> MovimentacoesEntrada
        {
            get => _movimentacoesEntrada;
            set => _movimentacoesEntrada = value;
        }

        public IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> MovimentacoesSaida
        {
            get => _movimentacoesSaida;
            set => _movimentacoesSaida = value;
        }

        public RotatividadeDto Rotatividade
        {
            get => _rotatividade;
            set => _rotatividade = value;
        }

        public EstoqueDto Estoque
        {
            get => _estoque;
            set => _estoque = value;
        }

        /// <summary>
        /// The four quantities are set independently; no property here computes one from another.
        /// </summary>
        public decimal QuantidadeEntradaMovimentacao { get; set; }
        public decimal QuantidadeSaidaMovimentacao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Saldo { get; set; }
        /// <summary>
        /// Recomputed on every read by HelperEnum.RetornarDescricao from the current Tipo, so
        /// changing Tipo changes this text; it has no setter and stores nothing.
        /// </summary>
        public string TipoProduto => HelperEnum.RetornarDescricao(Tipo);

        public string CodigoInterno
        {
            get => _codigoInterno;
            set => _codigoInterno = value;
        }

        public string Descricao
        {
            get => _descricao;
            set => _descricao = value;
        }

        /// <summary>
        /// Valido defaults to false, so a row reads as not valid until a caller sets it.
        /// </summary>
        public bool Valido { get; set; }
    }
}
