/*
 * Reads movement records (purchase orders, sales orders, service calls, purchases, sales, ECF
 * sales and NFC-e sales) from a Firebird database for an id range, and returns them as
 * Movimentacao objects. Each private fetcher queries the child rows and the headers, groups the
 * children into lookups by movement key, lets a mapper attach them to the headers, and then drops
 * headers with missing essentials. The two public methods query payment forms once, create or
 * clear the shared MovimentacaoLista, await the fetchers in turn, and pass the results to
 * AdicionarMovimentacoes. ObterMaiorIdMovimentacaoDaBase gives the highest id across the sources,
 * which callers can use as an upper bound for the range.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.Cfops;
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TalriBex.ServiceAdmG4.Queries.Movimentacoes;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services
{
    public class MovimentacaoService : IMovimentacaoService
    {
        private readonly FirebirdContext _firebirdContext;
        /// <summary>
        /// Shared across calls: it is built on the first list request and only cleared afterwards,
        /// so the reference data given on that first call stays in use for the life of the service.
        /// </summary>
        private MovimentacaoLista _movimentacaoLista;

        public MovimentacaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Runs seven max-id queries one after another and returns the largest. For example, maxima
        /// of 12, 40, 7, 0, 3, 0 and 0 give 40.
        /// </summary>
        public async Task<int> ObterMaiorIdMovimentacaoDaBase()
        {
            var maxIdVenda = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxIdVenda);
            var maxIdPedCompra = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxIdPedCompra);
            var maxPedVenda = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxIdPedVenda);
            var maxChamado = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxIdChamado);
            var maxCompra = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxIdCompra);
            var maxVendaEcf = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxIdVendasEcf);
            var maxVendaNfce = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxIdVendasNfce);

            // The extra 0 sets a floor, so a negative maximum from every query still yields 0.
            var maxId = new List<int> {
                maxIdVenda, maxIdPedCompra, maxPedVenda, maxChamado, maxCompra, maxVendaEcf, maxVendaNfce
            }.Concat(new[] { 0 }).Max();

            return maxId;
        }

        /// <summary>
        /// Sales orders: item rows are grouped by IdMovimentacao so the mapper can attach each
        /// order's items. Only orders whose Numero is all digits and whose emission date is set are
        /// kept. An empty Numero passes, because All is true on an empty sequence.
        /// </summary>
        private async Task<IEnumerable<PedVenda>> ObterPedidosVendas(int idInicial, int idFinal)
        {
            var produtosPedidosVenda = await _firebirdContext.QueryManyAsync<ProPedVenda>(
                MovimentacaoQuery.ProdutoPedidoVenda(idInicial, idFinal)
            );

            var pedidosVenda = await _firebirdContext.QueryManyAsync<PedVenda>(
                MovimentacaoQuery.PedidoVenda(idInicial, idFinal)
            );

            // The mapper's return value is not used; the filter below reads the pedidosVenda
            // objects it was given.
            new MapperProjectionPedidoVenda(produtosPedidosVenda.ToLookup(p => p.IdMovimentacao)).Map(pedidosVenda);

            return pedidosVenda.Where(v =>
                v.Numero.All(char.IsDigit) &&
                v.Data_Emissao > DateTime.MinValue).ToList();
        }

        /// <summary>
        /// Service calls take two child sets, parts and services, each with its own lookup. A call
        /// is kept only with an all-digit Numero, a reception date later than DateTime.MinValue's
        /// day, and a non-empty Objeto.
        /// </summary>
        private async Task<IEnumerable<Chamado>> ObterChamados(int idInicial, int idFinal)
        {
            var produtosChamados = await _firebirdContext.QueryManyAsync<Pecascha>(
                MovimentacaoQuery.ProdutoChamado(idInicial, idFinal)
            );

            var servicosChamados = await _firebirdContext.QueryManyAsync<Servicha>(
                MovimentacaoQuery.ServicoChamado(idInicial, idFinal)
            );

            var chamados = await _firebirdContext.QueryManyAsync<Chamado>(
                MovimentacaoQuery.Chamado(idInicial, idFinal)
            );

            new MapperProjectionChamado(
                produtosChamados.ToLookup(p => p.IdMovimentacao),
                servicosChamados.ToLookup(s => s.IdMovimentacao)).Map(chamados);

            // Because .Date is compared, any reception time on the first day of DateTime.MinValue
            // is also rejected.
            return chamados.Where(v =>
                v.Numero.All(char.IsDigit) &&
                v.Data_Hora_Recebimento.Date > DateTime.MinValue &&
                v.Objeto.IsNotNullOrEmpty()).ToList();
        }

        /// <summary>
        /// Purchase orders are kept only when they have an all-digit number, a positive total, an
        /// emission date and at least one item.
        /// </summary>
        private async Task<IEnumerable<PedCompra>> ObterPedidosCompras(int idInicial, int idFinal)
        {
            var produtosPedidosCompra = await _firebirdContext.QueryManyAsync<ProPedCompra>(
                MovimentacaoQuery.ProdutoPedidoCompra(idInicial, idFinal)
            );

            var pedidosCompras = await _firebirdContext.QueryManyAsync<PedCompra>(
                MovimentacaoQuery.PedidoCompra(idInicial, idFinal)
            );

            // Only orders with all-digit numbers are mapped. The others get no items, and the same
            // digit test below removes them anyway.
            new MapperProjectionPedidoCompra(produtosPedidosCompra.ToLookup(p => p.IdMovimentacao)).Map(
                pedidosCompras.Where(v => v.Numero.All(char.IsDigit)));

            return pedidosCompras.Where(v =>
                v.Numero.All(char.IsDigit) &&
                v.Valor_Total > 0 &&
                v.Data_Emissao > DateTime.MinValue &&
                v.ItensProdutos.Any()).ToList();
        }

        /// <summary>
        /// semReferencia reaches only the header query and selects which purchases it returns;
        /// items are loaded for the whole range either way.
        /// </summary>
        private async Task<IEnumerable<Compras>> ObterCompras(int idInicial, int idFinal, bool semReferencia)
        {
            var itensCompras = await _firebirdContext.QueryManyAsync<IteCompras>(
                MovimentacaoQuery.IteCompra(idInicial, idFinal)
            );

            var compras = await _firebirdContext.QueryManyAsync<Compras>(
                MovimentacaoQuery.Compra(idInicial, idFinal, semReferencia)
            );

            new MapperProjectionCompra(itensCompras.ToLookup(i => i.IdMovimentacao)).Map(compras);

            // Purchases are checked on Nota, not Numero, and need an emission date and at least
            // one item.
            return compras.Where(v =>
                v.Nota.All(char.IsDigit) &&
                v.Data_Emissao > DateTime.MinValue &&
                v.ItensProdutos.Any()).ToList();
        }

        /// <summary>
        /// Sales need seven lookups. The ECF list and note sequences are read without the id range,
        /// and the sequence models are also passed to the sales query.
        /// </summary>
        private async Task<IEnumerable<Vendas>> ObterVendas(IEnumerable<Vendas_FormasPag> formasPagamento, int idInicial, int idFinal, bool semReferencia)
        {
            var ecfs = await _firebirdContext.QueryManyAsync<Ecf>(
                MovimentacaoQuery.Ecf()
            );

            var sequenciasNotas = await _firebirdContext.QueryManyAsync<ModNotas>(
                MovimentacaoQuery.SequenciaMovimentacao
            );

            var pessoasDownloadsNfe = await _firebirdContext.QueryManyAsync<Pessoas_Autorizadas_Xml_Nfe>(
                MovimentacaoQuery.PessoaAutorizadasXmlNfe(idInicial, idFinal)
            );

            var itensVendas = await _firebirdContext.QueryManyAsync<IteVendas>(
                MovimentacaoQuery.IteVenda(idInicial, idFinal)
            );

            var itensServicos = await _firebirdContext.QueryManyAsync<IteServico>(
                MovimentacaoQuery.IteServico(idInicial, idFinal)
            );

            var vendas = await _firebirdContext.QueryManyAsync<Vendas>(
                MovimentacaoQuery.Venda(
                    idInicial,
                    idFinal,
                    semReferencia,
                    sequenciasNotas.Select(s => s.Modelo).ToList()
                )
            );

            var vendasNfe = await _firebirdContext.QueryManyAsync<Vendas_Nfe>(
                MovimentacaoQuery.VendaNfe(idInicial, idFinal)
            );

            // ECFs are keyed by Ecf_Cx converted to int and sequences by Modelo, while every other
            // lookup uses IdMovimentacao.
            new MapperProjectionVenda(
                itensVendas.ToLookup(i => i.IdMovimentacao),
                itensServicos.ToLookup(i => i.IdMovimentacao),
                formasPagamento.ToLookup(f => f.IdMovimentacao),
                pessoasDownloadsNfe.ToLookup(p => p.IdMovimentacao),
                vendasNfe.ToLookup(v => v.IdMovimentacao),
                sequenciasNotas.ToLookup(s => s.Modelo),
                ecfs.ToLookup(e => e.Ecf_Cx.ToInt())
            ).Map(vendas);

            // Besides the digit, date and item checks, a sale must have a Cliente whose integer
            // value is above zero, so "0" is dropped.
            return vendas.Where(v =>
                v.Nota.All(char.IsDigit) &&
                v.Cliente.IsNotNullOrEmpty() &&
                v.Cliente.ToInt() > 0 &&
                v.Data_Emissao > DateTime.MinValue &&
                v.ItensProdutos.Any()).ToList();
        }

        /// <summary>
        /// Unlike ObterVendas, the payment forms come last here. The same caller-supplied set is
        /// used for both sale kinds.
        /// </summary>
        private async Task<IEnumerable<Vendas_Ecf>> ObterVendasEcf(int idInicial, int idFinal, bool semReferencia, IEnumerable<Vendas_FormasPag> formasPagamento)
        {
            var ecfs = await _firebirdContext.QueryManyAsync<Ecf>(
                MovimentacaoQuery.Ecf()
            );

            var itensVendasEcf = await _firebirdContext.QueryManyAsync<Itevendas_Ecf>(
                MovimentacaoQuery.IteVendaEcf(idInicial, idFinal)
            );

            var itensServicosEcf = await _firebirdContext.QueryManyAsync<IteServico_Ecf>(
                MovimentacaoQuery.IteServicoEcf(idInicial, idFinal)
            );

            var vendas = await _firebirdContext.QueryManyAsync<Vendas_Ecf>(
                MovimentacaoQuery.VendaEcf(idInicial, idFinal, semReferencia)
            );

            new MapperProjectionVendaEcf(
                itensVendasEcf.ToLookup(i => i.IdMovimentacao),
                itensServicosEcf.ToLookup(i => i.IdMovimentacao),
                formasPagamento.ToLookup(f => f.IdMovimentacao),
                ecfs.ToLookup(e => e.Ecf_Cx.ToInt())).Map(vendas);

            // ECF sales are checked only on Nota digits and emission date; a sale with no items is
            // kept.
            return vendas.Where(v =>
                v.Nota.All(char.IsDigit) &&
                v.Data_Emissao > DateTime.MinValue).ToList();
        }

        /// <summary>
        /// NFC-e sales load their own payment forms, and both child lookups are keyed by Sequencia
        /// rather than IdMovimentacao.
        /// </summary>
        private async Task<IEnumerable<Vendas_Nfce>> ObterVendasNfce(int idInicial, int idFinal, bool semReferencia)
        {
            var formasPagamentosNfces = await _firebirdContext.QueryManyAsync<VendasNfce_FormasPag>(
                MovimentacaoQuery.FormaPagamentoNfce(idInicial, idFinal)
            );

            var itensVendasNfce = await _firebirdContext.QueryManyAsync<IteVendas_Nfce>(
                MovimentacaoQuery.IteVendaNfce(idInicial, idFinal)
            );

            var vendas = await _firebirdContext.QueryManyAsync<Vendas_Nfce>(
                MovimentacaoQuery.VendaNfce(idInicial, idFinal, semReferencia)
            );

            new MapperProjectionVendasNfce(
                itensVendasNfce.ToLookup(i => i.Sequencia),
                formasPagamentosNfces.ToLookup(f => f.Sequencia)).Map(vendas);

            // A sale is kept only with an access key, an authorization time, a protocol and at
            // least one item.
            return vendas.Where(v =>
                v.ChaveAcesso.IsNotNullOrEmpty() &&
                v.Data_Hora_Autorizacao > DateTime.MinValue &&
                v.Protocolo.IsNotNullOrEmpty() &&
                v.ItensProdutos.Any()).ToList();
        }

        /// <summary>
        /// Covers all seven movement kinds for the range, with semReferencia set to true for the
        /// four kinds that take it.
        /// </summary>
        public async Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesSemReferencias(
            int idInicial, int idFinal,
            IEnumerable<Pessoa> pessoas,
            IEnumerable<ProdutoEServico> produtosServicos,
            IEnumerable<TributacaoFederal> tributacoesFederais,
            IEnumerable<Cfop> cfops,
            IEnumerable<PagarReceber> pagamentosRecebimentos)
        {
            // Payment forms are read once for the range and shared by regular and ECF sales.
            var formasPagamentos = await _firebirdContext.QueryManyAsync<Vendas_FormasPag>(
                MovimentacaoQuery.FormaPagamento(idInicial, idFinal)
            );

            // On later calls the reference-data arguments are ignored and only the previous
            // movements are cleared.
            if (_movimentacaoLista.IsNull())
            {
                _movimentacaoLista = new MovimentacaoLista(
                    pessoas, produtosServicos, tributacoesFederais, cfops, pagamentosRecebimentos);
            }
            else
            {
                _movimentacaoLista.Movimentacoes.Clear();
            }

            // Each fetch is awaited before the next starts, so the queries run one at a time on
            // the shared context.
            var pedidosCompras = await ObterPedidosCompras(idInicial, idFinal);
            var pedidosVenda = await ObterPedidosVendas(idInicial, idFinal);
            var chamados = await ObterChamados(idInicial, idFinal);
            var compras = await ObterCompras(idInicial, idFinal, semReferencia: true);
            var vendas = await ObterVendas(formasPagamentos, idInicial, idFinal, semReferencia: true);
            var vendasEcf = await ObterVendasEcf(idInicial, idFinal, semReferencia: true, formasPagamentos);
            var vendasNfce = await ObterVendasNfce(idInicial, idFinal, semReferencia: true);

            _movimentacaoLista.AdicionarMovimentacoes(pedidosCompras, pedidosVenda, chamados, compras, vendas, vendasEcf, vendasNfce);

            return _movimentacaoLista.Movimentacoes;
        }

        /// <summary>
        /// Loads only purchases and the three sale kinds, with semReferencia false. The order and
        /// call kinds are left out.
        /// </summary>
        public async Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesComReferencias(
            int idInicial, int idFinal,
            IEnumerable<Pessoa> pessoas,
            IEnumerable<ProdutoEServico> produtosServicos,
            IEnumerable<TributacaoFederal> tributacoesFederais,
            IEnumerable<Cfop> cfops,
            IEnumerable<PagarReceber> pagamentosRecebimentos)
        {
            var formasPagamentos = await _firebirdContext.QueryManyAsync<Vendas_FormasPag>(
                MovimentacaoQuery.FormaPagamento(idInicial, idFinal)
            );

            if (_movimentacaoLista.IsNull())
            {
                _movimentacaoLista = new MovimentacaoLista(
                    pessoas, produtosServicos, tributacoesFederais, cfops, pagamentosRecebimentos);
            }
            else
            {
                _movimentacaoLista.Movimentacoes.Clear();
            }

            var compras = await ObterCompras(idInicial, idFinal, semReferencia: false);
            var vendas = await ObterVendas(formasPagamentos, idInicial, idFinal, semReferencia: false);
            var vendasEcf = await ObterVendasEcf(idInicial, idFinal, semReferencia: false, formasPagamentos);
            var vendasNfce = await ObterVendasNfce(idInicial, idFinal, semReferencia: false);

            // The empty sequences fill the slots for the kinds this path does not load.
            _movimentacaoLista.AdicionarMovimentacoes(
                Enumerable.Empty<PedCompra>(),
                Enumerable.Empty<PedVenda>(),
                Enumerable.Empty<Chamado>(),
                compras, vendas, vendasEcf, vendasNfce);

            return _movimentacaoLista.Movimentacoes;
        }
    }
}
