/*
 * Builds two sales reports for one company from stored movements. The card-administrator report
 * loads matching movements in one query and keeps those whose payment installments reference the
 * given administrator. The yearly per-seller report pages through the year's movements 500 at a
 * time and sums item net totals per seller and month in parallel. Each thread adds into its own
 * dictionary, and those dictionaries are merged into one concurrent dictionary. Seller names are
 * then fetched in a single batched lookup. Both reports narrow the query by nesting
 * MovimentacaoSpecification filters around an active-per-company base.
 */
using DevExpress.Mvvm.Native;

using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Administradoras.DadosRelatorio;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CentrosResultado;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Read-only repositories, assigned once in the constructor and only queried by the report
        /// methods.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;
        private readonly IRepositoryRead<Receita> _receitaRepositoryRead;
        private readonly IRepositoryRead<Estoque> _estoqueRepositoryRead;
        private readonly IPrecoRepositoryRead _precoRepositoryRead;
        private readonly IRepositoryRead<ItemCreditoDebitoCashback> _itemDebitoCreditoCashbackRepositoryRead;
        private readonly IRepositoryRead<ItemRelacaoProdutoServicoEmpresaFornecedor> _itemRelacaoProdutoServicoEmpresaFornecedorRead;
        private readonly IRepositoryRead<Domain.Main.Aggregates.CadastrosAgg.Promocoes.Promocao> _promocaoRepositoryRead;
        private readonly IRepositoryRead<SubGrupo> _subGrupoRepositoryRead;
        private readonly IRepositoryRead<Marca> _marcaRepositoryRead;
        private readonly IRepositoryRead<Grupo> _grupoRepositoryRead;

        /// <summary>
        /// Fallback seller name used when a per-seller key has no matching person.
        /// </summary>
        private const string VendedorNaoInformado = "Não informado";

        /// <summary>
        /// Stores each injected repository exactly as received, without checking it.
        /// </summary>
        public MovimentacaoSaidaRelatorioAppService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead, 
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, 
            IProdutoServicoRepositoryRead produtoServicoRepositoryRead, 
            IUsuarioRepositoryRead usuarioRepositoryRead,
            IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            ICardapioRepositoryRead cardapioRepositoryRead,
            IRepositoryRead<Receita> receitaRepositoryRead,
            IRepositoryRead<Estoque> estoqueRepositoryRead,
            IPrecoRepositoryRead precoRepositoryRead,
            IRepositoryRead<ItemCreditoDebitoCashback> itemDebitoCreditoCashbackRepositoryRead,
            IRepositoryRead<ItemRelacaoProdutoServicoEmpresaFornecedor> itemRelacaoProdutoServicoEmpresaFornecedorRead,
            IRepositoryRead<Domain.Main.Aggregates.CadastrosAgg.Promocoes.Promocao> promocaoRepositoryRead,
            IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
            IRepositoryRead<Marca> marcaRepositoryRead,
            IRepositoryRead<Grupo> grupoRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _cardapioRepositoryRead = cardapioRepositoryRead;
            _receitaRepositoryRead = receitaRepositoryRead;
            _estoqueRepositoryRead = estoqueRepositoryRead;
            _precoRepositoryRead = precoRepositoryRead;
            _itemDebitoCreditoCashbackRepositoryRead = itemDebitoCreditoCashbackRepositoryRead;
            _itemRelacaoProdutoServicoEmpresaFornecedorRead = itemRelacaoProdutoServicoEmpresaFornecedorRead;
            _promocaoRepositoryRead = promocaoRepositoryRead;
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
            _marcaRepositoryRead = marcaRepositoryRead;
            _grupoRepositoryRead = grupoRepositoryRead;
        }

        /// <summary>
        /// Returns one row per movement that has at least one installment charged to the given card
        /// administrator, carrying both the movement total and the card portion.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<DadosRelatorioVendasPorAdministradoraCartaoDto>> ObterVendasPorAdministradoraCartao(DateTime dataInicial,
            DateTime dataFinal, int origem, string administradoraCartaoReferencia, string idEmpresa)
        {
            // The innermost filter is active-per-company, then the emission date range, then
            // origin, then the fixed situation code 2, then normal emission purpose, and the
            // outermost filter is the consumer-invoice/financial-item condition.
            var movimentacaoSpecification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                    MovimentacaoSpecification.PorSituacao(
                        MovimentacaoSpecification.PorOrigem(
                            MovimentacaoSpecification.PorDataEmissao(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), dataInicial, dataFinal), origem), 2)));

            // Loads every matching movement in one call, with no paging.
            var resultado = await _movimentacaoRepositoryRead.FindAsync(movimentacaoSpecification);

            var result = new List<DadosRelatorioVendasPorAdministradoraCartaoDto>();

            foreach (var movimentacao in resultado)
            {
                // Only movements that implement IMovimentacaoPagamentoRecebimento carry
                // installments, so the others can never contribute a row.
                if (movimentacao.IsNot<IMovimentacaoPagamentoRecebimento>()) continue;

                // Keeps installments that are IParcelaRecebimentoTaxa and whose PessoaReferencia
                // equals the parsed administrator reference; the reference is parsed again for
                // each installment.
                var parcelas = ((IMovimentacaoPagamentoRecebimento)movimentacao).PagamentoRecebimento.Parcelas.OfType<IParcelaRecebimentoTaxa>().ToListEmptyWhenNull().
                    Where(x => x.PessoaReferencia.Equals(administradoraCartaoReferencia.TryParseReferencia())).ToListEmptyWhenNull();

                // Movements with no matching installment are left out, so every row has a card
                // total greater than zero items.
                if (!parcelas.Any()) continue;

                // Serie and ChaveAcesso become empty strings when the movement is not a
                // DocumentoFiscal or DocumentoFiscalEletronico. TotalCartao sums only the matched
                // installments: installments of 50 and 30 on a 100 sale give TotalCartao 80 and
                // TotalMovimentacao 100.
                result.Add(new DadosRelatorioVendasPorAdministradoraCartaoDto
                {
                    Origem = movimentacao.Tipo.RetornarDescricao(),
                    Numero = movimentacao.Numero,
                    Serie = movimentacao.To<DocumentoFiscal>()?.Serie.ToStringEmptyWhenNull() ?? string.Empty,
                    DataEmissao = movimentacao.DataHoraEmissao,
                    ChaveAcesso = movimentacao.To<DocumentoFiscalEletronico>()?.ChaveAcesso.ToStringEmptyWhenNull() ?? string.Empty,
                    PessoaNome = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull(),
                    PessoaDocumento = movimentacao.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                    TotalMovimentacao = movimentacao.Total,
                    TotalCartao = parcelas.Sum(parcela => parcela.Valor)
                });
            }

            return result;
        }

        /// <summary>
        /// Returns one row per seller key with twelve monthly sums of item TotalLiquido for the
        /// given year, origin and situation.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>> ObterTotalMovimentacoesPorMesPorVendedor(int ano,
            CodigoDescricaoDto origem,
            CodigoDescricaoDto situacao,
            string idVendedor,
            string idEmpresa)
        {
            // The query range runs from 1 January to 31 December of ano.
            var inicioAno = new DateTime(ano, 1, 1);
            var fimAno = new DateTime(ano, 12, 31);

            // Here the situation filter sits inside the origin filter, and both codes come from
            // the DTOs rather than fixed values.
            var baseSpec = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                    MovimentacaoSpecification.PorOrigem(
                        MovimentacaoSpecification.PorSituacao(
                            MovimentacaoSpecification.PorDataEmissao(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), inicioAno, fimAno), situacao.Codigo), origem.Codigo)));

            if (!string.IsNullOrEmpty(idVendedor))
                baseSpec = MovimentacaoSpecification.PorVendedor(baseSpec, idVendedor);

            // Usa Dictionary thread-local para evitar lock por item.
            var acumuladoGlobal = new ConcurrentDictionary<string, decimal[]>(StringComparer.OrdinalIgnoreCase);

            // Page size and offset for FindPagedAsync; skip grows by 500 after each page.
            const int pageSize = 500;
            var skip = 0;

            while (true)
            {
                // Each page is materialized before the parallel loop, so the loop runs over an
                // in-memory list.
                var page = await _movimentacaoRepositoryRead.FindPagedAsync(baseSpec.SatisfiedBy(), skip, pageSize);
                var movimentacoes = page.ToList();

                // An empty page ends the loop and is the normal way paging stops.
                if (!movimentacoes.Any()) break;

                // Uses half the processor count but never fewer than 2 threads: 8 cores give 4,
                // and 2 cores give max(2, 1) = 2.
                System.Threading.Tasks.Parallel.ForEach(
                    movimentacoes,
                    new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = Math.Max(2, Environment.ProcessorCount / 2) },
                    // localInit: Dictionary nativo thread-local (sem sincronização)
                    () => new Dictionary<string, decimal[]>(StringComparer.OrdinalIgnoreCase),
                    // body: acumula em Dictionary local
                    (movimentacao, loopState, localDict) =>
                    {
                        // Cancelled items are skipped. Items that are not IItemDocumentoAuxiliar
                        // count by default through the ?? true fallbacks. Auxiliary items count
                        // only if their fiscal operation moves both stock and finance.
                        foreach (var item in movimentacao.Itens.Where(item =>
                            item.Cancelado == false &&
                            (item.To<IItemDocumentoAuxiliar>()?.OperacaoFiscal.MovimentaEstoque ?? true) &&
                            (item.To<IItemDocumentoAuxiliar>()?.OperacaoFiscal.MovimentaFinanceiro ?? true)))
                        {
                            // The seller reference string is the accumulation key. The comparer is
                            // case-insensitive, so keys that differ only in letter case share a
                            // bucket.
                            var vendedorRef = item.VendedorReferencia.ToStringEmptyWhenDefault();

                            if (!string.IsNullOrEmpty(idVendedor) && vendedorRef != idVendedor)
                                continue;

                            // Converts the month to a zero-based index: an emission in March gives
                            // 3 - 1 = 2.
                            var mesIndex = movimentacao.DataHoraEmissao.Month - 1;

                            // Allocates a 12-slot array the first time a seller appears on this
                            // thread, so later items add into it without any locking.
                            if (!localDict.TryGetValue(vendedorRef, out var acumulo))
                            {
                                acumulo = new decimal[12];
                                localDict[vendedorRef] = acumulo;
                            }
                            // Adds the item's net total to that seller's month slot.
                            acumulo[mesIndex] += item.TotalLiquido;
                        }
                        return localDict;
                    },
                    // localFinally: merge no ConcurrentDictionary global
                    localDict =>
                    {
                        // Runs once per worker thread after its share of items. If a seller is
                        // absent, AddOrUpdate stores the thread's array itself; otherwise it adds
                        // the arrays element by element. For example, January 100 from one thread
                        // and 50 from another become 150.
                        foreach (var kvp in localDict)
                        {
                            acumuladoGlobal.AddOrUpdate(kvp.Key, kvp.Value,
                                (key, existing) =>
                                {
                                    for (var i = 0; i < 12; i++) existing[i] += kvp.Value[i];
                                    return existing;
                                });
                        }
                    });

                // Advances the offset to the next 500-row page.
                skip += pageSize;
                if (!movimentacoes.Any()) break;
            }

            // If no item qualified, an empty sequence is returned and no person lookup is made.
            if (!acumuladoGlobal.Any())
                return Enumerable.Empty<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>();

            // Empty keys are excluded from the lookup, so they always receive the fallback name.
            var vendedoresIds = acumuladoGlobal.Keys.Where(id => !string.IsNullOrEmpty(id))
                .Select(x => x.TryParseReferencia());

            // One batched query fetches every seller by Id and maps Id to name.
            var vendedores = _pessoaRepositoryRead.GetIn(x => x.Id, vendedoresIds)
                .ToDictionary(v => v.Id, v => v.Nome.ToStringEmptyWhenNull());

            // The projection is a deferred Select, so rows are rebuilt each time the caller
            // enumerates the result.
            return acumuladoGlobal.Select(kvp =>
            {
                var vendedorId = kvp.Key;
                var acum = kvp.Value;
                // When no person matches the parsed key, the name falls back to
                // VendedorNaoInformado.
                var nome = vendedores.GetValueOrDefault(vendedorId.TryParseReferencia()) ?? VendedorNaoInformado;

                // Array indexes 0 to 11 map to the month properties Janeiro to Dezembro in
                // calendar order.
                return new DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto
                {
                    VendedorId = vendedorId,
                    VendedorNome = nome,
                    Janeiro = acum[0], Fevereiro = acum[1], Marco = acum[2], Abril = acum[3],
                    Maio = acum[4], Junho = acum[5], Julho = acum[6], Agosto = acum[7],
                    Setembro = acum[8], Outubro = acum[9], Novembro = acum[10], Dezembro = acum[11]
                };
            });
        }
    }
}
