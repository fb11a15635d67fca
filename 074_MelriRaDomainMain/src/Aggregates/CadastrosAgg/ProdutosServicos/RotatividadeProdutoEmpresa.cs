/*
 * Builds one stock-turnover row for a product in a given Estoque. The constructor takes the
 * movement and other quantity records passed in, keeps those that belong to the given Estoque, and
 * sorts them into entry and exit groups by type, and by sign for composição records. It also
 * copies descriptive product fields. The read-only properties then sum those groups to give the
 * opening quantity, the entries and exits up to a cutoff, the resulting balance and monetary
 * totals. Nothing changes after construction, so the properties can be read in any order, and each
 * read recomputes its sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public class RotatividadeProdutoEmpresa
    {
        private readonly Estoque _estoque;
        /// <summary>
        /// Cutoff for movement records, which are compared by DataEmissao; the other record kinds
        /// use _estoqueDataFinalReferenciaParent instead.
        /// </summary>
        private readonly DateTime _dataFinal;
        /// <summary>
        /// An ObjectId stamped with the cutoff time. MongoDB ObjectIds begin with their creation
        /// timestamp, so comparing a record Id with this value keeps the records created up to the
        /// cutoff second.
        /// </summary>
        private readonly MongoDB.Bson.ObjectId _estoqueDataFinalReferenciaParent;

        private readonly IEnumerable<EstoqueQuantidadeMovimentacaoSaida> _estoquesQuantidadeMovimentacaoSaida;
        private readonly IEnumerable<EstoqueQuantidadeMovimentacaoEntrada> _estoquesQuantidadeMovimentacaoEntrada;

        private readonly IEnumerable<EstoqueQuantidadeAjusteVasilhame> _estoquesQuantidadeAjusteInventario;

        private readonly IEnumerable<EstoqueQuantidadeCombustivelSaida> _estoquesQuantidadeCombustivelSaida;
        private readonly IEnumerable<EstoqueQuantidadeCombustivpelriNorno> _estoquesQuantidadeCombustivpelriNorno;

        /// <summary>
        /// Both composição lists hold the same record type; the constructor splits them by the sign
        /// of Quantidade.
        /// </summary>
        private readonly IEnumerable<EstoqueQuantidadeComposicao> _estoquesQuantidadeComposicaoSaida;
        private readonly IEnumerable<EstoqueQuantidadeComposicao> _estoquesQuantidadeComposicaoEntrada;

        private readonly IEnumerable<EstoqueQuantidadeOrdemProducaoSaida> _estoquesQuantidadeOrdemProducaoSaida;
        private readonly IEnumerable<EstoqueQuantidadeOrdemProducaoEntrada> _estoquesQuantidadeOrdemProducaoEntrada;
        
        private readonly string _codigoInterno;
        private readonly string _descricao;
        private readonly string _marca;
        private readonly string _grupo;
        private readonly string _subgrupo;
        private readonly bool _ativo;

        /// <summary>
        /// Every record list is narrowed to records whose EstoqueReferenciaParent equals
        /// estoque.Id, so the caller may pass records for several stocks at once.
        /// </summary>
        public RotatividadeProdutoEmpresa(Estoque estoque, ProdutoServico produtoServico,
                                            DateTime dataFinal
                                            , IEnumerable<EstoqueQuantidadeMovimentacao> estoquesQuantidadeMovimentacao
                                            , IEnumerable<EstoqueQuantidade> estoquesQuantidadeDiferenteMovimentacao
                                            , Boolean filtrarSomenteSaidaNaturezaVendaExportacaoProdutorRuralESuframa)
        {
            _estoque = estoque;
            _dataFinal = dataFinal.ToFinalDia();
            // Must follow the assignment of _dataFinal, because the ObjectId timestamp is taken
            // from the adjusted cutoff.
            _estoqueDataFinalReferenciaParent = MongoDB.Bson.ObjectId.GenerateNewId(_dataFinal);

            var estoquesQuantidadeMovimentacaoEstoque = estoquesQuantidadeMovimentacao.Where(a => a.EstoqueReferenciaParent.Equals(_estoque.Id));

            // When the flag is set, only movement exits whose natureza de operação base type is
            // Saida, ProdutorRural, Suframa or Exportacao are kept. Movement entries are never
            // filtered this way.
            if (filtrarSomenteSaidaNaturezaVendaExportacaoProdutorRuralESuframa)
            {
                _estoquesQuantidadeMovimentacaoSaida = estoquesQuantidadeMovimentacaoEstoque.OfType<EstoqueQuantidadeMovimentacaoSaida>()
                                                                                            .Where(x => x.NaturezaOperacao.TipoBaseNaturezaOperacao == 
                                                                                                        MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.TipoBaseNaturezaOperacao.Saida
                                                                                                        || x.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                                                                                                        MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.TipoBaseNaturezaOperacao.ProdutorRural
                                                                                                        || x.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                                                                                                        MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.TipoBaseNaturezaOperacao.Suframa
                                                                                                        || x.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                                                                                                        MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.TipoBaseNaturezaOperacao.Exportacao)
                                                                                            .ToListEmptyWhenNull();
            }
            else
            {
                _estoquesQuantidadeMovimentacaoSaida = estoquesQuantidadeMovimentacaoEstoque.OfType<EstoqueQuantidadeMovimentacaoSaida>()
                                                                                            .ToListEmptyWhenNull();
            }
            _estoquesQuantidadeMovimentacaoEntrada = estoquesQuantidadeMovimentacaoEstoque.OfType<EstoqueQuantidadeMovimentacaoEntrada>().ToListEmptyWhenNull();

            var estoquesQuantidadeDiferenteMovimentacaoEstoque = estoquesQuantidadeDiferenteMovimentacao.Where(a => a.EstoqueReferenciaParent.Equals(_estoque.Id));

            _estoquesQuantidadeCombustivelSaida = estoquesQuantidadeDiferenteMovimentacaoEstoque.OfType<EstoqueQuantidadeCombustivelSaida>().ToListEmptyWhenNull();
            _estoquesQuantidadeCombustivpelriNorno = estoquesQuantidadeDiferenteMovimentacaoEstoque.OfType<EstoqueQuantidadeCombustivpelriNorno>().ToListEmptyWhenNull();

            _estoquesQuantidadeAjusteInventario = estoquesQuantidadeDiferenteMovimentacao.OfType<EstoqueQuantidadeAjusteVasilhame>().ToListEmptyWhenNull();
            // A negative Quantidade marks a composição exit and a positive one an entry. A
            // composição record with Quantidade zero lands in neither list and affects no total.
            _estoquesQuantidadeComposicaoSaida = estoquesQuantidadeDiferenteMovimentacaoEstoque.OfType<EstoqueQuantidadeComposicao>().Where(x=> x.Quantidade < decimal.Zero).ToListEmptyWhenNull();
            _estoquesQuantidadeComposicaoEntrada = estoquesQuantidadeDiferenteMovimentacaoEstoque.OfType<EstoqueQuantidadeComposicao>().Where(x=> x.Quantidade > decimal.Zero).ToListEmptyWhenNull();
            _estoquesQuantidadeOrdemProducaoSaida = estoquesQuantidadeDiferenteMovimentacaoEstoque.OfType<EstoqueQuantidadeOrdemProducaoSaida>().ToListEmptyWhenNull();
            _estoquesQuantidadeOrdemProducaoEntrada = estoquesQuantidadeDiferenteMovimentacaoEstoque.OfType<EstoqueQuantidadeOrdemProducaoEntrada>().ToListEmptyWhenNull();

            _codigoInterno = produtoServico.CodigoInterno;
            _descricao = produtoServico.Descricao;
            // Marca comes only from the Produto view of produtoServico. If that conversion yields
            // null, or there is no Marca, Marca stays null. Grupo and Subgrupo are likewise null
            // when SubGrupo is null.
            _marca = HelperObject.To<Produto>(produtoServico)?.Marca?.Descricao;
            _grupo = produtoServico.SubGrupo?.GrupoDescricao;
            _subgrupo = produtoServico.SubGrupo?.Descricao;
            _ativo = produtoServico.Ativo;
        }

        /// <summary>
        /// Leaves every field at its default. The record lists stay null, so the quantity and total
        /// properties can only be read on instances built with the other constructor.
        /// </summary>
        public RotatividadeProdutoEmpresa()
        {
        }

        public virtual String CodigoInterno =>
            _codigoInterno;

        public virtual String Descricao =>
            _descricao;

        public virtual String Marca =>
            _marca;

        public virtual String Grupo =>
            _grupo;

        public virtual String Subgrupo =>
            _subgrupo;

        public virtual Boolean Ativo =>
            _ativo;

        /// <summary>
        /// Rebuilds the quantity held before the recorded movements by backing all of them out of
        /// the current _estoque.Quantidade. No date cutoff is applied here. For example, with a
        /// current quantity of 50, exits summing to -30 and entries summing to 20, the result is 50
        /// + 30 - 20 = 60.
        /// </summary>
        public virtual decimal QuantidadeInicial
        {
            get
            {
                var quantidadeSaida = _estoquesQuantidadeMovimentacaoSaida.Sum(x => x.Quantidade);
                var quantidadeComposicaoSaida = _estoquesQuantidadeComposicaoSaida.Sum(x => x.Quantidade);
                var quantidadeCombustivelSaida = _estoquesQuantidadeCombustivelSaida.Sum(x => x.Quantidade);
                var quantidadeOrdemProducaoSaida = _estoquesQuantidadeOrdemProducaoSaida.Sum(x => x.Quantidade);

                // Exits are negated before being added back, so exits stored as negative values
                // (as composição exits always are) raise the opening quantity.
                var quantidadeSaidaDataFinal =
                    (quantidadeSaida + quantidadeCombustivelSaida + quantidadeComposicaoSaida + quantidadeOrdemProducaoSaida) * decimal.MinusOne;

                var quantidadeEntrada = _estoquesQuantidadeMovimentacaoEntrada.Sum(x => x.Quantidade);
                var quantidadeCobustivpelriNorno = _estoquesQuantidadeCombustivpelriNorno.Sum(x => x.Quantidade);
                var quantidadeComposicaoEntrada = _estoquesQuantidadeComposicaoEntrada.Sum(x => x.Quantidade);
                var quantidadeOrdemProducaoEntrada = _estoquesQuantidadeOrdemProducaoEntrada.Sum(x => x.Quantidade);
                var quantidadeAjusteInventario = _estoquesQuantidadeAjusteInventario.Sum(x => x.Quantidade);

                var quantidadeEntradaDataFinal =
                    quantidadeEntrada + quantidadeCobustivpelriNorno + quantidadeComposicaoEntrada + quantidadeOrdemProducaoEntrada + quantidadeAjusteInventario;

                // The inventory adjustments are counted here as entries, so they are removed from
                // the opening quantity just like any other entry.
                return _estoque.Quantidade + quantidadeSaidaDataFinal - quantidadeEntradaDataFinal;
            }
        }

        /// <summary>
        /// Sums the entries up to the cutoff. Movement entries are filtered by DataEmissao, while
        /// fuel, composição, production-order and adjustment records are filtered by their Id
        /// timestamp.
        /// </summary>
        public virtual decimal QuantidadeEntrada =>
            _estoquesQuantidadeMovimentacaoEntrada.Where(a => a.DataEmissao <= _dataFinal).Sum(x => x.Quantidade) +
            _estoquesQuantidadeCombustivpelriNorno.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.Quantidade) +
            _estoquesQuantidadeComposicaoEntrada.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.Quantidade) +
            _estoquesQuantidadeOrdemProducaoEntrada.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.Quantidade) +
            _estoquesQuantidadeAjusteInventario.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.Quantidade);

        /// <summary>
        /// Uses the same cutoff rules as QuantidadeEntrada and is negated the same way as in
        /// QuantidadeInicial, so both properties treat exits with the same sign.
        /// </summary>
        public virtual decimal QuantidadeSaida =>
            (_estoquesQuantidadeMovimentacaoSaida.Where(a => a.DataEmissao <= _dataFinal).Sum(x => x.Quantidade) +
            _estoquesQuantidadeCombustivelSaida.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.Quantidade) +
            _estoquesQuantidadeComposicaoSaida.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.Quantidade) +
            _estoquesQuantidadeOrdemProducaoSaida.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.Quantidade)) * decimal.MinusOne;

        /// <summary>
        /// When every record falls on or before the cutoff, this returns exactly
        /// _estoque.Quantidade. Continuing the example: 60 + 20 - 30 = 50. Records after the cutoff
        /// are backed out of QuantidadeInicial but left out of the entries and exits, so they pull
        /// the balance away from the current quantity.
        /// </summary>
        public virtual decimal QuantidadeSaldo =>
            QuantidadeInicial + QuantidadeEntrada - QuantidadeSaida;

        /// <summary>
        /// Monetary entries up to the cutoff, summed from TotalLiquido. Unlike QuantidadeEntrada,
        /// this leaves out composição and inventory-adjustment records, and the sum is not negated.
        /// </summary>
        public virtual decimal TotalEntrada =>
            _estoquesQuantidadeMovimentacaoEntrada.Where(a => a.DataEmissao <= _dataFinal).Sum(x => x.TotalLiquido) +
            _estoquesQuantidadeCombustivpelriNorno.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.TotalLiquido) +
            _estoquesQuantidadeOrdemProducaoEntrada.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.TotalLiquido);

        /// <summary>
        /// Monetary exits up to the cutoff, leaving out composição records. The sum is not negated,
        /// unlike QuantidadeSaida.
        /// </summary>
        public virtual decimal TotalSaida =>
            _estoquesQuantidadeMovimentacaoSaida.Where(a => a.DataEmissao <= _dataFinal).Sum(x => x.TotalLiquido) +
            _estoquesQuantidadeCombustivelSaida.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.TotalLiquido) +
            _estoquesQuantidadeOrdemProducaoSaida.Where(a => a.Id <= _estoqueDataFinalReferenciaParent).Sum(x => x.TotalLiquido);

        /// <summary>
        /// Depends on the sign with which TotalLiquido is stored. For example, entries totalling
        /// 100 and exits totalling 40 give 60.
        /// </summary>
        public virtual decimal Saldo =>
            TotalEntrada - TotalSaida;
    }
}
