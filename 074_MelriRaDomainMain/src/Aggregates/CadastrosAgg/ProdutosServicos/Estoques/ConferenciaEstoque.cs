/*
 * Reconciles a product's stored stock against a quantity rebuilt from its movements. The
 * constructor splits the movement history into concluded fiscal entries and concluded or
 * contingency fiscal exits. It sums the ones already applied to stock and combines them with the
 * counters in the moved-quantity summary to get an expected quantity and a balance net of
 * reservations. Valido then compares that expected quantity with the stored Estoque.Quantidade at
 * decreasing precision.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public struct ConferenciaEstoque
    {
        #region Atributos

        private readonly IEnumerable<MovimentacoesAgg.HistoricoMovimentacaoProdutoServicoEmpresa> _movimentacoesEntrada;
        private readonly IEnumerable<MovimentacoesAgg.HistoricoMovimentacaoProdutoServicoEmpresa> _movimentacoesSaida;
        /// <summary>
        /// Supplies every quantity in the formula except the fiscal entry and exit totals, plus the
        /// reserved total subtracted for the balance.
        /// </summary>
        private readonly Quantidades.EstoqueQuantidadeMovimentadaSaldo _quantidadeMovimentada;
        private readonly Estoque _estoque;
        private readonly ObjectId _produtoServicoEmpresaId;
        private readonly decimal _quantidadeEntradaMovimentacao;
        /// <summary>
        /// Kept non-negative: the summed exit quantities are sign-flipped when negative.
        /// </summary>
        private readonly decimal _quantidadeSaidaMovimentacao;
        private readonly decimal _saldo;
        private readonly decimal _quantidade;
        private readonly string _codigoInterno;
        private readonly string _descricao;
        private readonly TipoProdutoServico _tipoProduto;

        #endregion Atributos

        #region Propriedades

        public IEnumerable<MovimentacoesAgg.HistoricoMovimentacaoProdutoServicoEmpresa> MovimentacoesEntrada => _movimentacoesEntrada;

        public IEnumerable<MovimentacoesAgg.HistoricoMovimentacaoProdutoServicoEmpresa> MovimentacoesSaida => _movimentacoesSaida;

        public Quantidades.EstoqueQuantidadeMovimentadaSaldo QuantidadeMovimentada => _quantidadeMovimentada;

        public Estoque Estoque => _estoque;

        public ObjectId ProdutoServicoEmpresaId => _produtoServicoEmpresaId;

        public decimal QuantidadeEntradaMovimentacao => _quantidadeEntradaMovimentacao;

        public decimal QuantidadeSaidaMovimentacao => _quantidadeSaidaMovimentacao;

        public decimal Saldo => _saldo;

        public decimal Quantidade => _quantidade;

        public string CodigoInterno => _codigoInterno;

        public string Descricao => _descricao;

        public TipoProdutoServico TipoProduto => _tipoProduto;

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// The call to this() zero-initializes every field, so the constructor can read its own
        /// properties, such as QuantidadeEntradaMovimentacao, before the last field is assigned.
        /// </summary>
        public ConferenciaEstoque(IEnumerable<MovimentacoesAgg.HistoricoMovimentacaoProdutoServicoEmpresa> movimentacoes,
                                  Quantidades.EstoqueQuantidadeMovimentadaSaldo quantidadeMovimentada,
                                  Estoque estoque,
                                  ProdutoServico produtoServico,
                                  ObjectId produtoServicoEmpresaId) : this()
        {
            var movimentacoesList = movimentacoes.ToListEmptyWhenNull();

            _quantidadeMovimentada = quantidadeMovimentada;
            _estoque = estoque;
            _produtoServicoEmpresaId = produtoServicoEmpresaId;
            // Situacao is matched by type: entries count only when it is Concluido, while exits
            // below also accept Contingencia.
            _movimentacoesEntrada = movimentacoesList.Where(x => x.IsDocumentoFiscalEntrada && x.Situacao is Concluido).ToListEmptyWhenNull();
            // Only movements flagged EfetivadoEstoque add to the total; the others stay visible in
            // MovimentacoesEntrada but do not affect quantities.
            _quantidadeEntradaMovimentacao = MovimentacoesEntrada.Where(x => x.EfetivadoEstoque).Sum(x => x.Quantidade);
            _movimentacoesSaida = movimentacoesList.Where(x => x.IsDocumentoFiscalSaida && (x.Situacao is Concluido || x.Situacao is Contingencia)).ToListEmptyWhenNull();

            var entrada = MovimentacoesSaida.Where(x => x.EfetivadoEstoque).Sum(x => x.Quantidade);

            // If the applied exits sum to -7, this stores 7; a sum of 7 is kept unchanged.
            _quantidadeSaidaMovimentacao = (entrada < 0) ? entrada * -1 : entrada;

            _codigoInterno = produtoServico.CodigoInterno;
            _descricao = produtoServico.Descricao.RemoverCaracteresNaoImprimiveis();
            _tipoProduto = produtoServico.ObterTipo();

            // Must run after the entry and exit totals are assigned, or they would still be zero
            // here. Example: initial 10, entries 5, exits 3, all other counters 0 gives 10 + 5 - 3
            // = 12.
            _quantidade = (quantidadeMovimentada.QuantidadeInicial +
                           QuantidadeEntradaMovimentacao +
                           quantidadeMovimentada.QuantidadeComposicao +
                           quantidadeMovimentada.QuantidadeProduzida +
                           quantidadeMovimentada.QuantidadeRetornoProducao +
                           quantidadeMovimentada.QuantidadeAjustadaEntrada -
                           quantidadeMovimentada.QuantidadeAjustadaSaida +
                           quantidadeMovimentada.QuantidadeRetornoCombustivel) -
                          (QuantidadeSaidaMovimentacao +
                           quantidadeMovimentada.QuantidadeMateriaPrima +
                           quantidadeMovimentada.QuantidadeDesmontada +
                           quantidadeMovimentada.QuantidadeSaidaCombustivel);

            // Continuing the example, a reserved total of 2 yields a balance of 12 - 2 = 10.
            _saldo = (Quantidade - quantidadeMovimentada.TotalQuantidadeReservada);
        }

        #endregion Construtores

        /// <summary>
        /// True when the stored and computed quantities agree at 4, 3 or 2 decimals, or exactly.
        /// For example, 2.00001 and 2.00004 both round to 2.0000 at four places and pass.
        /// </summary>
        public bool Valido
        {
            get
            {
                decimal total;

                // Needs the stored quantity to be exactly zero, while the computed one only has to
                // round to zero at two decimals.
                if (Estoque.Quantidade == 0 && HelperDecimal.ArredondarParaDuasCasasDecimais(Quantidade) == 0)
                    return true;

                total = HelperDecimal.Arredondar(Estoque.Quantidade, 4);

                if (total.CompareTo(HelperDecimal.Arredondar(Quantidade, 4)) == 0)
                    return true;

                total = HelperDecimal.Arredondar(Estoque.Quantidade, 3);

                if (total.CompareTo(HelperDecimal.Arredondar(Quantidade, 3)) == 0)
                    return true;

                total = HelperDecimal.Arredondar(Estoque.Quantidade, 2);

                if (total.CompareTo(HelperDecimal.Arredondar(Quantidade, 2)) == 0)
                    return true;

                // Last resort: compares the unrounded values.
                total = Quantidade;

                return total.CompareTo(Estoque.Quantidade) == 0;
            }
        }
    }
}
