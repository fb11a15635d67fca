/*
 * Builds person-centred report data by composing nested specifications, running them through the
 * injected read repositories and projecting the entities to DTOs. Reports cover industry
 * collaborators, customers who stopped buying, person listings by region, price table or
 * segmentation, person history, commissions, customer ABC curves, services per technician,
 * cashback and credit balances, service credits and optical prescriptions. Each public method is
 * independent: it starts from a base specification, wraps it with optional filters when a
 * parameter is non-empty or differs from its sentinel, queries, then projects. The two ABC helpers
 * sort customers, accumulate running totals and percentages, and pass the list to
 * CurvaAbc.Classificar. The only shared state is the set of readonly repositories assigned in the
 * constructor.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Comissoes;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
using MelriRa.Infrastructure.Crosscutting.Model.Relatorios;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Read-only report service: it only queries repositories and maps results, and never writes
    /// entities back.
    /// </summary>
    public class PessoaRelatorioAppService : IPessoaRelatorioAppService
    {
        /// <summary>
        /// The repositories below are assigned once in the constructor; all methods read through
        /// them and none of them is replaced later.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// The commission repository is company-aware, so commission queries can be limited to the
        /// current user's company or widened to every company.
        /// </summary>
        private readonly IRepositoryEmpresaRead<Comissao> _comissaoRepositoryRead;
        private readonly IRepositoryRead<ItemCreditoDebitoCashback> _itemDebitoCreditoCashbackRepositoryRead;
        private readonly IRepositoryRead<ItemCreditoDebitoCliente> _itemDebitoCreditoClienteRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;

        /// <summary>
        /// Takes every repository through the constructor and stores each one as given, without
        /// validation.
        /// </summary>
        public PessoaRelatorioAppService(IPessoaRepositoryRead pessoaRepositoryRead,
                                                   IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
                                                   IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead,
                                                   IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                                   IRepositoryEmpresaRead<Comissao> comissaoRepositoryRead,
                                                   IRepositoryRead<ItemCreditoDebitoCashback> itemDebitoCreditoCashbackRepositoryRead,
                                                   IRepositoryRead<ItemCreditoDebitoCliente> itemDebitoCreditoClienteRepositoryRead,
                                                   IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _comissaoRepositoryRead = comissaoRepositoryRead;
            _itemDebitoCreditoCashbackRepositoryRead = itemDebitoCreditoCashbackRepositoryRead;
            _itemDebitoCreditoClienteRepositoryRead = itemDebitoCreditoClienteRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
        }

        /// <summary>
        /// Lists active industry collaborators of the caller's company whose admission date falls
        /// between dataInicial and dataFinal, optionally narrowed to one collaborator kind.
        /// </summary>
        public async Task<IEnumerable<PessoaRelatorioDto>> ObterColaboradoresIndustria(DateTime dataInicial,
            DateTime dataFinal,
            int tipoColaboradorIndustria,
            IUsuarioIdentity usuarioIdentity)
        {
            // The specifications nest from the inside out: active persons, then industry
            // collaborators, then the user's company (IdEmpresa), then the admission-date range,
            // so every criterion combines with the ones before it.
            var specification =
                PessoaSpecifications.PorDataAdmissao(
                    PessoaSpecifications.PorEmpresaReferencia(
                        PessoaSpecifications.PorColaboradorIndustria(Domain.Core.EntitySpecification<Pessoa>.Ativo()),
                        usuarioIdentity.IdEmpresa),
                    dataInicial,
                    dataFinal);

            // Value 1 adds the production filter and 2 adds the administrative filter; any other
            // value, such as 0, adds nothing, so both kinds are returned.
            switch (tipoColaboradorIndustria)
            {
                case 1:
                    specification = PessoaSpecifications.PorColaboradorProducao(specification);
                    break;
                case 2:
                    specification = PessoaSpecifications.PorColaboradorAdministrativo(specification);
                    break;
            }

            // The query runs only after the optional filter is applied, so the switch must stay
            // before this call.
            var pessoas = await _pessoaRepositoryRead.FindAsync(specification);

            return PessoaProjection.ProjectedAsCollectionPessoaRelatorioDto(pessoas);
        }

        /// <summary>
        /// ABC curve of customers for one movement origin; the origin code comes from the caller's
        /// CodigoDescricaoDto.
        /// </summary>
        public IEnumerable<ClienteCurvaAbcDto> ObterCurvaAbcClientesPorTipoTributacao(CodigoDescricaoDto origemMovimentacao, DateTime dataInicial, DateTime dataFinal)
        {
            // Keeps only concluded movements of normal emission purpose; the range runs from
            // midnight of dataInicial (Date) to the end of dataFinal's day (ToFinalDia), so both
            // boundary days are included whatever time the caller passes.
            var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification
                                                                .PorFinalidadeEmissaoNormal(MovimentacaoSpecification
                                                                        .PorDataEmissao(MovimentacaoSpecification
                                                                                        .PorSituacaoConcluido(MovimentacaoSpecification
                                                                                                .PorOrigem(origemMovimentacao.Codigo)),
                                                                        dataInicial.Date,
                                                                        dataFinal.ToFinalDia()))
                );

            // Grouping, ranking and percentages are shared with ObterCurvaAbcClientes through
            // RetornarClienteCurvaAbc.
            return RetornarClienteCurvaAbc(movimentacoes);
        }

        /// <summary>
        /// Finds active customers other than the consumer record whose last sale date is on or
        /// before a cutoff counted back from today.
        /// </summary>
        public async Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprar(int dias, string vendedorReferencia)
        {
            // Multiplying by -1 moves the date back: with dias = 30 the cutoff is today minus 30
            // days, and a customer whose last sale is exactly on that day still qualifies because
            // the test is less-or-equal.
            var dataEntrada = DateTime.Today.AddDays(dias * -1);

            var specification = PessoaSpecifications
                .DataUltimaVendaMenorIgual(PessoaSpecifications.ClientesDiferenteConsumidor(Domain.Core.EntitySpecification<Pessoa>.Ativo()),
                                           dataEntrada);

            // An empty or null seller reference means customers of every seller.
            if (!string.IsNullOrEmpty(vendedorReferencia))
            {
                // The seller reference string is turned into an id with TryParseReferencia before
                // it reaches the specification.
                specification = PessoaSpecifications.PorVendedor(specification, vendedorReferencia.TryParseReferencia());
            }

            var clientes = await _pessoaRepositoryRead.FindAsync(specification);

            return PessoaProjection.ProjectedAsCollectionPessoaRelatorioDto(clientes);
        }

        /// <summary>
        /// Period variant: active non-consumer customers whose last sale falls outside the
        /// dataInicial–dataFinal window, with optional municipality, district and seller filters.
        /// </summary>
        public async Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprarPeriodo(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia, int municipio, string bairro)
        {
            var specification = PessoaSpecifications
                .PorDataUltimaVendaForaDoPeriodo(PessoaSpecifications
                    .ClientesDiferenteConsumidor(Domain.Core.EntitySpecification<Pessoa>.Ativo()),
                                                 dataInicial, dataFinal);

            // A municipality of 0 is the "any municipality" value, so no municipality filter is
            // added.
            if (!municipio.Equals(0))
            {
                specification = PessoaSpecifications.PorMunicipio(specification, municipio);
            }

            // An empty or null district skips the district filter.
            if (!string.IsNullOrEmpty(bairro))
            {
                specification = PessoaSpecifications.PorBairro(specification, bairro);
            }

            // The seller filter is the last wrapper; the three optional filters are independent
            // and may be combined freely.
            if (!string.IsNullOrEmpty(vendedorReferencia))
            {
                specification = PessoaSpecifications.PorVendedor(specification, vendedorReferencia.TryParseReferencia());
            }

            var clientes = await _pessoaRepositoryRead.FindAsync(specification);

            return PessoaProjection.ProjectedAsCollectionPessoaRelatorioDto(clientes);
        }

        /// <summary>
        /// Birthday listing is computed entirely by the repository; only the Codigo of the person
        /// type and ordering DTOs is passed on.
        /// </summary>
        public IEnumerable<AniversarianteDto> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoPessoa, CodigoDescricaoDto ordenacao)
        {
            return _pessoaRepositoryRead.ObterAniversariantes(dataInicial, dataFinal, tipoPessoa.Codigo, ordenacao.Codigo);
        }

        /// <summary>
        /// Lists persons of one registration type and active flag for an IBGE code.
        /// </summary>
        public IEnumerable<PessoaRelatorioDto> ObterPessoasPorUfETipoCadastro(Infrastructure.Crosscutting.Enum.TipoPessoaCadastro tipoPessoa, int codigoIbge, bool ativo)
        {
            // The same ativo flag selects active or inactive persons; it is not an "ignore
            // activity" switch.
            var specification = PessoaSpecifications.AtivoPorCodigoIbgeETipoCadastro(ativo, codigoIbge, tipoPessoa);

            return _pessoaRepositoryRead.Find(specification).ProjectedAsCollectionPessoaRelatorioDto();
        }

        /// <summary>
        /// Same as the previous method but keyed by a municipality IBGE code.
        /// </summary>
        public IEnumerable<PessoaRelatorioDto> ObterPessoasPorMunicipioETipoCadastro(Infrastructure.Crosscutting.Enum.TipoPessoaCadastro tipoPessoa, int codigoIbgeMunicipio, bool ativo)
        {
            var specification = PessoaSpecifications.AtivoPorCodigoIbgeMunicipioETipoCadastro(ativo, codigoIbgeMunicipio, tipoPessoa);

            return _pessoaRepositoryRead.Find(specification).ProjectedAsCollectionPessoaRelatorioDto();
        }

        /// <summary>
        /// Lists persons of a registration type linked to a price table reference.
        /// </summary>
        public IEnumerable<PessoaRelatorioDto> ObterPessoasPorTabelaPrecoETipoCadastro(Infrastructure.Crosscutting.Enum.TipoPessoaCadastro tipoPessoa, string tabelaPrecoReferencia, bool ativo)
        {
            var specification = PessoaSpecifications.AtivoPorTabelaPrecoETipoCadastro(ativo, tabelaPrecoReferencia, tipoPessoa);

            return _pessoaRepositoryRead.Find(specification).ProjectedAsCollectionPessoaRelatorioDto();
        }

        /// <summary>
        /// Lists persons of a registration type in a district, matched by the district text.
        /// </summary>
        public IEnumerable<PessoaRelatorioDto> ObterPessoasPorBairroETipoCadastro(Infrastructure.Crosscutting.Enum.TipoPessoaCadastro tipoPessoa, string bairro, bool ativo)
        {
            var specification = PessoaSpecifications.AtivoPorCodigoIbgeBairroETipoCadastro(ativo, bairro, tipoPessoa);

            return _pessoaRepositoryRead.Find(specification).ProjectedAsCollectionPessoaRelatorioDto();
        }

        /// <summary>
        /// Lists persons of a registration type, optionally restricted to a segmentation type.
        /// </summary>
        public IEnumerable<PessoaRelatorioDto> ObterPessoasPorTipoSegmentacaoETipoCadastro(Infrastructure.Crosscutting.Enum.TipoPessoaCadastro tipoPessoa, string tipoSegmentacaoReferencia, bool ativo)
        {
            // When the segmentation reference is empty the filter falls back to registration type
            // and active flag only, so every segmentation is returned.
            var specification = HelperString.IsNullOrEmpty(tipoSegmentacaoReferencia) ?
                PessoaSpecifications.AtivoPorTipoCadastro(ativo, tipoPessoa)
                : PessoaSpecifications.AtivoTipoCadastroETipoSegmentacao(ativo, tipoSegmentacaoReferencia, tipoPessoa);

            return _pessoaRepositoryRead.Find(specification).ProjectedAsCollectionPessoaRelatorioDto();
        }

        /// <summary>
        /// Lists persons of a registration type with three optional filters, each using 99 as its
        /// "all" value.
        /// </summary>
        public IEnumerable<PessoaRelatorioDto> ObterPessoasPorTipoCadastro(Infrastructure.Crosscutting.Enum.TipoPessoaCadastro tipoPessoaCadastro, bool ativo, int tipoPessoa, int classificacao, int indicadorOperacao)
        {
            var specification = PessoaSpecifications.AtivoPorTipoCadastro(ativo, tipoPessoaCadastro);

            // tipoPessoa is cast directly to the TipoPessoa enum when it is not 99; no range check
            // is made on the integer.
            if (tipoPessoa != 99)
            {
                specification = PessoaSpecifications.PorTipoPessoa(
                    specification,
                    (Infrastructure.Crosscutting.Enum.TipoPessoa)tipoPessoa);
            }

            // classificacao and indicadorOperacao are passed as plain integers; 99 on either
            // leaves that criterion out.
            if (classificacao != 99)
            {
                specification = PessoaSpecifications.PorClassificacao(specification, classificacao);
            }

            if (indicadorOperacao != 99)
            {
                specification = PessoaSpecifications.PorIndicadorOperacao(specification, indicadorOperacao);
            }

            return _pessoaRepositoryRead.Find(specification).ProjectedAsCollectionPessoaRelatorioDto();
        }

        /// <summary>
        /// Delinquent customer listing is delegated to the repository; numeroRegistros is passed
        /// unchanged.
        /// </summary>
        public IEnumerable<ClienteInadimplenteDto> ObterClientesInadimplentes(int numeroRegistros)
        {
            return _pessoaRepositoryRead.ObterClientesInadimplentes(numeroRegistros);
        }

        /// <summary>
        /// Builds one person's history DTO and fills up to five sections, each loaded only when its
        /// flag in parametros is set.
        /// </summary>
        public HistoricoPessoaDto ObterHistoricoPessoa(ParametrosRelatorioHistoricoPessoaDto parametros,
                                                       DateTime dataInicial,
                                                       DateTime dataFinal,
                                                       CodigoDescricaoDto origem)
        {
            // ObjectId.Parse throws a FormatException when PessoaReferencia is not a valid
            // ObjectId string, before any section is loaded.
            var dto = _pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(parametros.PessoaReferencia)).ProjectedAsHistoricoPessoa();

            // Every section starts as an empty list, so a section whose flag is off is still an
            // empty sequence rather than null when assigned to the DTO.
            IEnumerable<HistoricoPessoaMovimentacaoDto> Movimentacoes = new List<HistoricoPessoaMovimentacaoDto>();
            if (parametros.GerarMovimentacoes)
            {
                // Movements are filtered by person, emission date and origin; dataInicial and
                // dataFinal are passed as received, without the Date/ToFinalDia widening the ABC
                // reports apply.
                Movimentacoes = _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.PorOrigem(
                        MovimentacaoSpecification.PorDataEmissao(
                            MovimentacaoSpecification.PorPessoa(parametros.PessoaReferencia), dataInicial, dataFinal
                        ), origem.Codigo
                    )
                ).ProjectedAsCollectionHistoricoPessoaMovimentacaoDto();
            }

            // The empty default is a list of RecebimentoDtoNull; it fits an
            // IEnumerable<RecebimentoDto> variable through interface covariance.
            IEnumerable<RecebimentoDto> recebimentosQuitados = new List<RecebimentoDtoNull>();
            if (parametros.GerarRecebimentosQuitados)
            {
                // Settled receivable instalments of the person among active records; no date range
                // applies to the financial sections.
                recebimentosQuitados = _parcelaRecebimentoRepositoryRead.Find(
                    ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
                        ParcelaRecebimentoSpecifications.PorPessoa(Domain.Core.EntitySpecification<ParcelaRecebimento>.Ativo(), parametros.PessoaReferencia)
                    )
                ).ProjectedAsCollectionDto();
            }

            IEnumerable<RecebimentoDto> recebimentosPendentes = new List<RecebimentoDtoNull>();
            if (parametros.GerarRecebimentosPendentes)
            {
                // Same person and active filter as above, but pending instead of settled.
                recebimentosPendentes = _parcelaRecebimentoRepositoryRead.Find(
                    ParcelaRecebimentoSpecifications.PorSituacaoPendente(
                        ParcelaRecebimentoSpecifications.PorPessoa(Domain.Core.EntitySpecification<ParcelaRecebimento>.Ativo(), parametros.PessoaReferencia)
                    )
                ).ProjectedAsCollectionDto();
            }

            IEnumerable<PagamentoDto> pagamentosQuitados = new List<PagamentoDtoNull>();
            if (parametros.GerarPagamentosQuitados)
            {
                // Payable instalments use the payment repository and specifications with the same
                // settled/pending split.
                pagamentosQuitados = _parcelaPagamentoRepositoryRead.Find(
                    ParcelaPagamentoSpecifications.PorSituacaoQuitada(
                        ParcelaPagamentoSpecifications.PorPessoa(Domain.Core.EntitySpecification<ParcelaPagamento>.Ativo(), parametros.PessoaReferencia)
                    )
                ).ProjectedAsCollectionDto();
            }

            IEnumerable<PagamentoDto> pagamentosPendentes = new List<PagamentoDtoNull>();
            if (parametros.GerarPagamentosPendentes)
            {
                pagamentosPendentes = _parcelaPagamentoRepositoryRead.Find(
                    ParcelaPagamentoSpecifications.PorSituacaoPendente(
                        ParcelaPagamentoSpecifications.PorPessoa(Domain.Core.EntitySpecification<ParcelaPagamento>.Ativo(), parametros.PessoaReferencia)
                    )
                ).ProjectedAsCollectionDto();
            }

            // Each financial section is ordered by due date (DataVencimento); OrderBy is deferred,
            // so the sort runs when the DTO's sequence is enumerated.
            dto.Movimentacoes = Movimentacoes;
            dto.RecebimentosQuitados = recebimentosQuitados.OrderBy(x => x.DataVencimento);
            dto.RecebimentosPendentes = recebimentosPendentes.OrderBy(x => x.DataVencimento);
            dto.PagamentosQuitados = pagamentosQuitados.OrderBy(x => x.DataVencimento);
            dto.PagamentosPendentes = pagamentosPendentes.OrderBy(x => x.DataVencimento);

            return dto;
        }

        /// <summary>
        /// Builds one commission report per physical person acting as seller or technician,
        /// choosing per person whether commissions are selected by receipt date or by commission
        /// date.
        /// </summary>
        public IEnumerable<RelatorioComissaoDto> ObterComissaoPorPeriodoColaboradorESituacao(string pessoaReferencia,
                                                                                             int situacao,
                                                                                             DateTime dataInicial,
                                                                                             DateTime dataFinal,
                                                                                             bool filtrarPorDataRecebimento,
                                                                                             bool consolidado,
                                                                                             IUsuarioIdentity usuarioIdentity)
        {
            IEnumerable<Pessoa> pessoas;
            // With no person reference, every active seller or technician is included; otherwise
            // exactly one person is loaded by its parsed ObjectId.
            if (string.IsNullOrEmpty(pessoaReferencia))
            {
                pessoas = _pessoaRepositoryRead.Find(PessoaSpecifications
                                                    .Or(PessoaSpecifications.AtivoPorVendedor(), PessoaSpecifications.AtivoPorTecnico()));
            }
            else
            {
                var pessoa = new List<Pessoa>();
                // ObjectId.Parse throws on an invalid reference string before any commission is
                // read.
                pessoa.Add(_pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(pessoaReferencia)));
                pessoas = pessoa;
            }

            var relatorios = new List<RelatorioComissaoDto>();
            // OfType<Fisica> drops any non-physical person, and the next check drops persons with
            // neither a seller nor a technician role, so they produce no report entry at all.
            foreach (var pessoa in pessoas.OfType<Fisica>())
            {
                if (pessoa.Vendedor != null || pessoa.Tecnico != null)
                {
                    // The receipt-date path is taken only when the caller asks for it and the
                    // seller's or technician's commission setting is ParcelaRecebida; otherwise
                    // the commission-date path below is used.
                    if (filtrarPorDataRecebimento &&
                        ((pessoa.Vendedor?.Comissao).Is<ParcelaRecebida>() ||
                         (pessoa.Tecnico?.Comissao).Is<ParcelaRecebida>()))
                    {
                        // Settled receivable instalments whose settlement timestamp lies in the
                        // period, over all records rather than only active ones; this query is
                        // repeated for each person taking this path, with the same criteria.
                        var specificationRecebimentos = ParcelaRecebimentoSpecifications.PorDataHoraQuitacao(
                                                                                            ParcelaRecebimentoSpecifications.PorSituacaoQuitada(Domain.Core.EntityBaseSpecification<ParcelaRecebimento>.All()),
                                                                                            dataInicial,
                                                                                            dataFinal);

                        var recebimentos = _parcelaRecebimentoRepositoryRead.Find(specificationRecebimentos);
                        // Only the instalment ids are used to filter commissions; the full
                        // instalments are kept to look up settlement dates later.
                        var parcelasId = recebimentos.Select(parcela => parcela.Id);

                        // consolidado widens the search to active commissions of every company;
                        // otherwise only the user's company (IdEmpresa) is searched.
                        ISpecification<Comissao> spec = consolidado ? Domain.Core.EntitySpecification<Comissao>.Ativo() : Domain.Core.EntityEmpresaSpecification<Comissao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);
                        // situacao 99 means any situation; other values are cast to
                        // SituacaoComissao and added as a filter, and both branches then restrict
                        // by person and by the settled instalment ids.
                        var specification = situacao.Equals(99)
                                                ? ComissaoSpecification.PorParcelasReferencias(ComissaoSpecification
                                                                .PorPessoaReferencia(spec, pessoa.Id.ToStringEmptyWhenDefault()), parcelasId)
                                                : ComissaoSpecification.PorParcelasReferencias(ComissaoSpecification
                                                    .PorPessoaReferencia(ComissaoSpecification
                                                        .PorSituacao(spec, (Infrastructure.Crosscutting.Enum.SituacaoComissao)situacao), pessoa.Id.ToStringEmptyWhenDefault()), parcelasId);
                        // ToList materialises the projected DTOs so the receipt date set in the
                        // loop below stays on the objects that go into the report.
                        var comissoes = ComissaoProjection.ProjectedAsCollection(_comissaoRepositoryRead.Find(specification)).ToList();

                        var comissoesFiltradas = new List<ComissaoDto>();

                        foreach (var comissao in comissoes)
                        {
                            // The receipt date comes from the settled instalment whose id matches
                            // the commission's ReceberReferencia; when none matches,
                            // DateTime.MaxValue marks it as having no receipt date.
                            comissao.DataRecebimento = recebimentos.FirstOrDefault(x => x.Id.Equals(comissao.ReceberReferencia.TryParseReferencia()))?.DataQuitacao ?? DateTime.MaxValue;
                            comissoesFiltradas.Add(comissao);
                        }

                        relatorios.Add(new RelatorioComissaoDto
                        {
                            Colaborador = pessoa.ProjectedAsDto(),
                            Comissoes = comissoesFiltradas
                        });
                    }
                    else
                    {
                        // Commission-date path: the same company scope and 99 rule, but the period
                        // is applied to the commission's own timestamp and no instalment lookup is
                        // made.
                        ISpecification<Comissao> spec = consolidado ? Domain.Core.EntitySpecification<Comissao>.Ativo() : Domain.Core.EntityEmpresaSpecification<Comissao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);
                        var specification = situacao.Equals(99)
                                ? ComissaoSpecification.PorPessoaReferencia(ComissaoSpecification.PorDataHora(spec, dataInicial, dataFinal), pessoa.Id.ToStringEmptyWhenDefault())
                                : ComissaoSpecification.PorPessoaReferencia(ComissaoSpecification.PorSituacao(ComissaoSpecification.PorDataHora(spec, dataInicial, dataFinal), (Infrastructure.Crosscutting.Enum.SituacaoComissao)situacao), pessoa.Id.ToStringEmptyWhenDefault());

                        var comissoes = _comissaoRepositoryRead.Find(specification);
                        relatorios.Add(new RelatorioComissaoDto
                        {
                            Colaborador = pessoa.ProjectedAsDto(),
                            Comissoes = ComissaoProjection.ProjectedAsCollection(comissoes)
                        });
                    }
                }
            }

            // The list may be empty when no person qualifies; it is never null.
            return relatorios;
        }

        /// <summary>
        /// Same ABC curve as the origin-specific version, with the origin fixed to code 101.
        /// </summary>
        public IEnumerable<ClienteCurvaAbcDto> ObterCurvaAbcClientes(DateTime dataInicial, DateTime dataFinal)
        {
            var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification
                                                                .PorFinalidadeEmissaoNormal(MovimentacaoSpecification
                                                                        .PorDataEmissao(MovimentacaoSpecification
                                                                                        .PorSituacaoConcluido(MovimentacaoSpecification
                                                                                                .PorOrigem(101)),
                                                                        dataInicial.Date,
                                                                        dataFinal.ToFinalDia()))
                );

            return RetornarClienteCurvaAbc(movimentacoes);
        }

        /// <summary>
        /// Turns movements into per-customer totals ranked by value with running cumulative amounts
        /// and percentages.
        /// </summary>
        private static IEnumerable<ClienteCurvaAbcDto> RetornarClienteCurvaAbc(IEnumerable<Movimentacao> movimentacoes)
        {
            // A movement is kept only if every IItemDocumentoAuxiliar item's fiscal operation
            // moves financials; All is true for an empty set, so movements without such items are
            // kept too.
            var items = movimentacoes
                .Where(x => x.Itens.OfType<IItemDocumentoAuxiliar>().All(y => y.OperacaoFiscal.MovimentaFinanceiro))
                .GroupBy(m => m.Pessoa.PessoaReferencia)
                .Select(arg => new
                {
                    arg.Key,
                    Cliente = string.Format("{0} - {1}", arg.Last().Pessoa.CpfCnpjFormatado, HelperString.RemoverCaracteresNaoImprimiveis(arg.Last().Pessoa.Nome)),
                    Cidade = arg.Last().Pessoa.EnderecoPrincipal?.Municipio?.Nome,
                    Uf = arg.Last().Pessoa.EnderecoPrincipal?.ObterSiglaUf(),
                    Telefone = !HelperString.IsNullOrEmpty(arg.Last().Pessoa.TelefonePrincipal) ? arg.Last().Pessoa?.TelefonePrincipal.ToStringEmptyWhenNull() : arg.Last().Pessoa?.TelefoneWhatsApp?.ToStringEmptyWhenNull(),
                    UltimaVenda = arg.Last().DataHoraEmissao,
                    Total = arg.Sum(x => x.Total)
                }).ToList()
                .OrderByDescending(x => x.Total).ToList();

            // Running total example: customer totals 500, 300 and 200 give Acumulado 500, 800,
            // 1000 and PercentualAcumulado 50, 80, 100 against a grand total of 1000.
            decimal acumulado = 0;
            var pareto = new List<ClienteCurvaAbcDto>();
            foreach (var item in items)
            {
                // The running total only works because items is already sorted by Total
                // descending; reordering before this loop would change every cumulative value.
                acumulado += item.Total;
                pareto.Add(new ClienteCurvaAbcDto
                {
                    Nome = item.Cliente,
                    Cidade = item.Cidade,
                    Uf = item.Uf,
                    Telefone = item.Telefone,
                    UltimaVenda = item.UltimaVenda,
                    Total = item.Total,
                    Acumulado = acumulado,
                    PercentualAcumulado = acumulado * 100 / items.Sum(x => x.Total)
                });
            }

            // The cumulative list is passed to CurvaAbc.Classificar, which produces the returned
            // sequence.
            return CurvaAbc.Classificar(pareto);
        }

        /// <summary>
        /// ABC curve of customers for a chosen product, brand or subgroup, ranked by quantity or by
        /// value depending on ordenacao.
        /// </summary>
        public IEnumerable<ClienteCurvaAbcProdutoDto> ObterCurvaAbcClientesPorProduto(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto origemMovimentacao, string produtoServicoReferencia, string marcaReferencia, string subGrupoReferencia, int ordenacao)
        {
            // The product ids are resolved first; with none, the method returns an empty array
            // without querying movements.
            var produtosServicosReferencia = ObterProdutosServicosReferencia(produtoServicoReferencia, marcaReferencia, subGrupoReferencia);
            if (!produtosServicosReferencia.Any())
            {
                return new ClienteCurvaAbcProdutoDto[0];
            }

            // Movements are limited to non-consumer persons, the given origin, concluded
            // situation, the day-widened date range, normal emission purpose and at least one of
            // the resolved products.
            var movimentacoes = _movimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.PorProdutoServicoReferencia(
                    MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                        MovimentacaoSpecification.PorDataEmissao(
                            MovimentacaoSpecification.PorSituacaoConcluido(
                                MovimentacaoSpecification.PorOrigem(MovimentacaoSpecification.PorPessoaDiferenteConsumidor(), origemMovimentacao.Codigo)),
                        dataInicial.Date, dataFinal.ToFinalDia())), produtosServicosReferencia));

            return RetornarClienteCurvaAbcPorProduto(movimentacoes, produtosServicosReferencia, ordenacao);
        }

        /// <summary>
        /// Resolves the filter to product ids with a fixed precedence: product reference, then
        /// brand, then subgroup.
        /// </summary>
        private ObjectId[] ObterProdutosServicosReferencia(string produtoServicoReferencia, string marcaReferencia, string subGrupoReferencia)
        {
            ISpecification<ProdutoServico> specification = null;
            // A non-empty product reference wins even when a brand or subgroup is also given.
            if (!string.IsNullOrEmpty(produtoServicoReferencia))
            {
                specification = ProdutoServicoSpecifications.PorProdutoServicoId(produtoServicoReferencia);
            }
            else if (!string.IsNullOrEmpty(marcaReferencia) && ObjectId.TryParse(marcaReferencia, out var marcaReferenciaParsed))
            {
                specification = ProdutoServicoSpecifications.AtivoPorMarca(marcaReferenciaParsed);
            }
            else if (!string.IsNullOrEmpty(subGrupoReferencia) && ObjectId.TryParse(subGrupoReferencia, out var subGrupoReferenciaParsed))
            {
                specification = ProdutoServicoSpecifications.AtivoPorSubGrupo(subGrupoReferenciaParsed);
            }

            // With no usable filter the result is an empty array; otherwise the matching
            // ProdutoServicoReferencia values, duplicates removed.
            return specification == null ? new ObjectId[0] : _produtoServicoRepositoryRead.Find(specification).Select(x => x.ProdutoServicoReferencia).Distinct().ToArray();
        }

        /// <summary>
        /// Aggregates matching items per customer and computes cumulative figures on the chosen
        /// measure.
        /// </summary>
        private static IEnumerable<ClienteCurvaAbcProdutoDto> RetornarClienteCurvaAbcPorProduto(IEnumerable<Movimentacao> movimentacoes, ObjectId[] produtosServicosReferencia, int ordenacao)
        {
            // Only fiscal items that are not cancelled, whose fiscal operation moves both stock
            // and financials, and whose product is in the resolved set contribute; a movement
            // found by the query may still add nothing here.
            var items = movimentacoes.SelectMany(movimentacao => movimentacao.Itens.OfType<IItemDocumentoFiscal>().Where(item => !item.Cancelado && item.OperacaoFiscal.MovimentaEstoque && item.OperacaoFiscal.MovimentaFinanceiro && produtosServicosReferencia.Contains(item.ProdutoServico.ProdutoServicoReferencia)).Select(item => new
            {
                movimentacao,
                item.Quantidade,
                item.Total
            }))
                .ToList()
                .GroupBy(x => x.movimentacao.Pessoa.PessoaReferencia)
                .Select(arg =>
                {
                    // Unlike the general ABC helper, the customer's details come from the movement
                    // with the latest emission time, found by sorting the group.
                    var ultimaMovimentacao = arg.OrderBy(x => x.movimentacao.DataHoraEmissao).Last().movimentacao;
                    return new
                    {
                        Referencia = arg.Key.ToString(),
                        Cliente = $"{HelperString.RemoverCaracteresNaoImprimiveis(ultimaMovimentacao.Pessoa.Nome)}",
                        Documento = $"{ultimaMovimentacao.Pessoa.CpfCnpjFormatado}",
                        Cidade = ultimaMovimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Nome,
                        Uf = ultimaMovimentacao.Pessoa.EnderecoPrincipal?.ObterSiglaUf(),
                        Telefone = ultimaMovimentacao.Pessoa.TelefonePrincipal,
                        WhatsApp = ultimaMovimentacao.Pessoa.TelefoneWhatsApp,
                        Email = ultimaMovimentacao.Pessoa.EmailPrincipal,
                        UltimaCompra = ultimaMovimentacao.DataHoraEmissao,
                        Quantidade = arg.Sum(x => x.Quantidade),
                        Total = arg.Sum(x => x.Total),
                        Compras = arg.Select(x => x.movimentacao.Id).Distinct().Count()
                    };
                }).ToList();

            // ordenacao 2 ranks and accumulates by value; any other value uses quantity.
            var porTotal = ordenacao == 2;
            var consolidado = HelperIEnumerable.ToListEmptyWhenNull(porTotal ? items.OrderByDescending(x => x.Total) : items.OrderByDescending(x => x.Quantidade));
            // The grand total uses the same measure as the sort, so the last row reaches 100
            // percent.
            decimal totalGeral = porTotal ? consolidado.Sum(x => x.Total) : consolidado.Sum(x => x.Quantidade);

            decimal acumulado = 0;
            var pareto = new List<ClienteCurvaAbcProdutoDto>();
            foreach (var item in consolidado)
            {
                // Example by quantity: 6, 3 and 1 give Acumulado 6, 9, 10 and percentages 60, 90,
                // 100.
                acumulado += porTotal ? item.Total : item.Quantidade;
                pareto.Add(new ClienteCurvaAbcProdutoDto
                {
                    PessoaReferencia = item.Referencia.ToStringEmptyWhenNull(),
                    Nome = item.Cliente.ToStringEmptyWhenNull(),
                    Documento = item.Documento.ToStringEmptyWhenNull(),
                    Cidade = item.Cidade.ToStringEmptyWhenNull(),
                    Uf = item.Uf.ToStringEmptyWhenNull(),
                    Telefone = item.Telefone.ToStringEmptyWhenNull(),
                    WhatsApp = item.WhatsApp.ToStringEmptyWhenNull(),
                    Email = item.Email.ToStringEmptyWhenNull(),
                    UltimaCompra = item.UltimaCompra,
                    Quantidade = item.Quantidade,
                    Total = item.Total,
                    Compras = item.Compras,
                    Acumulado = acumulado,
                    PercentualAcumulado = totalGeral == 0 ? 0 : acumulado * 100 / totalGeral
                });
            }

            // The list is passed to CurvaAbc.Classificar in the same way as the general curve.
            return CurvaAbc.Classificar(pareto);
        }

        /// <summary>
        /// Builds one services summary per technician, either for a single given person or for
        /// every active technician.
        /// </summary>
        public IEnumerable<ServicosPorTecnicoDto> SevicosTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, int origem, CodigoDescricaoDto situacaoMovimentacao)
        {
            var pessoas = new List<Pessoa>();
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                // ObjectId.Parse throws on an invalid reference; the loaded person is used whether
                // or not it is a technician.
                pessoas.Add(_pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(pessoaReferencia)));
            }
            else
            {
                pessoas.AddRange(_pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTecnico()));
            }

            // ToList runs the projection now, so one movement query is issued per person in the
            // list.
            return pessoas.Select(pessoa => new ServicosPorTecnicoDto()
            {
                Nome = pessoa.Nome,
                Percentual = pessoa.To<Fisica>()?.Tecnico?.PercentualComissao ?? 0,
                Itens = ObterServicosPorTecnico(pessoa.Id.ToStringEmptyWhenDefault(), dataInicial.Date, dataFinal.ToFinalDia(), origem, situacaoMovimentacao)
            }).ToList();
        }

        /// <summary>
        /// Loads one person by the id TryParseReferencia derives from the string and projects it to
        /// a DTO.
        /// </summary>
        public PessoaDto ObterPessoa(string pessoaReferencia)
        {
            var pessoaObject = _pessoaRepositoryRead.GetById(pessoaReferencia.TryParseReferencia());

            return pessoaObject.ProjectedAsDto();
        }

        /// <summary>
        /// Lists service items performed by one technician, grouped per movement and service.
        /// </summary>
        private IEnumerable<ItemServicosPorTecnicoDto> ObterServicosPorTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, int origem, CodigoDescricaoDto situacaoMovimentacao)
        {
            // Movements must match date range, origin and situation code, and name the technician
            // either on the movement or on at least one item.
            var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.And(MovimentacaoSpecification.PorSituacao(MovimentacaoSpecification.PorOrigem(MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal), origem), situacaoMovimentacao.Codigo),
                    MovimentacaoSpecification.Or(MovimentacaoSpecification.PorTecnico(pessoaReferencia), MovimentacaoSpecification.PorTecnicoNosItens(pessoaReferencia))));

            // Only uncancelled service items with a technician set to this person are kept, so a
            // movement matched only through its header technician contributes no rows.
            var itens = movimentacoes.SelectMany(movimentacao => movimentacao.Itens.OfType<IItemSaidaServico>()
                .Where(x => !x.Cancelado && x.TecnicoInformado && x.Tecnico.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia)))
                .Select(item => new
                {
                    movimentacao.Tipo,
                    movimentacao.Numero,
                    item
                }));

            // Grouping by movement type, number, product and commission percentage gives one row
            // per service per movement; the same service with two different percentages in one
            // movement yields two rows.
            return itens.GroupBy(x => new { x.Tipo, x.Numero, x.item.ProdutoServico.ProdutoServicoReferencia, x.item.ProdutoServico.PercentualComissao }, (key, grupo) =>
            {
                // Descriptive fields and DataUltimaMovimentacao come from the group's item with
                // the latest DataHora, while Total sums TotalLiquido across the group.
                var ultimoItem = grupo.OrderBy(x => x.item.DataHora).Last().item;
                return new ItemServicosPorTecnicoDto
                {
                    Descricao = ultimoItem.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                    CodigoInterno = ultimoItem.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                    Quantidade = grupo.Sum(x => x.item.Quantidade),
                    Total = grupo.Sum(x => x.item.TotalLiquido),
                    DataUltimaMovimentacao = ultimoItem.DataHora,
                    TipoMovimentacao = HelperEnum.RetornarDescricao(key.Tipo),
                    UnidadeMedida = ultimoItem.ProdutoServico.UnidadeMedida.Sigla.ToStringEmptyWhenNull(),
                    PercentualComissao = key.PercentualComissao,
                    Numero = key.Numero
                };
            });
        }

        /// <summary>
        /// Searches persons by custom field content and projects them to report DTOs.
        /// </summary>
        public Task<IEnumerable<PessoaRelatorioDto>> PesquisarInformacaoCampoPersonalizado(string informacao)
        {
            // The repository call is made on the calling thread; only the projection runs inside
            // the task started by Task.Factory.StartNew.
            var resultado = _pessoaRepositoryRead.Find(PessoaSpecifications.PorInformacaoCampoPersonalizado(informacao));

            return Task.Factory.StartNew(() => PessoaProjection.ProjectedAsCollectionPessoaRelatorioDto(resultado));
        }

        /// <summary>
        /// Returns each person's net cashback balance, listing only persons whose balance is
        /// positive.
        /// </summary>
        public IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback()
        {
            // Entries with a zero value are skipped at the query because they cannot change a sum.
            var itens = _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x => x.Valor != 0);
            var itensDto = itens.ProjectedAsCollection();

            var pessoaReferencias = itens.Select(x => x.PessoaReferencia);
            // All persons referenced by the entries are loaded in one GetIn call instead of one
            // lookup per person.
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoaReferencias).ToListEmptyWhenNull();

            // Entries are summed per person: +50 and -20 give 30, while +10 and -10 give 0.
            var itensDtoGroupBy = itensDto.GroupBy(g => new { g.PessoaReferencia }).Select(s => new
            {
                s.Key.PessoaReferencia,
                Valor = s.Sum(x => x.Valor)
            }).ToListEmptyWhenNull();

            // Only strictly positive balances remain, so the 0 in the example above is left out
            // along with negative balances.
            var itensDtoPositivos = itensDtoGroupBy.Where(x => x.Valor > 0);

            // A person missing from the loaded list still gets a row, with empty name and phone.
            return itensDtoPositivos.Select(g => new ItemCreditoDebitoCashbackDto
            {
                PessoaReferencia = g.PessoaReferencia.ToString(),
                PessoaNome = pessoas.FirstOrDefault(x => x.Id.Equals(g.PessoaReferencia.TryParseReferencia()))?.Nome ?? string.Empty,
                PessoaTelefone = pessoas.FirstOrDefault(x => x.Id.Equals(g.PessoaReferencia.TryParseReferencia()))?.Carteira?.TelefonePrincipal?.ToText ?? string.Empty,
                Valor = g.Valor,
            });
        }

        /// <summary>
        /// Same aggregation as the cashback report, but for customer credit and debit entries.
        /// </summary>
        public IEnumerable<ItemCreditoDebitoClienteDto> ObterItensCreditoDebito()
        {
            var itens = _itemDebitoCreditoClienteRepositoryRead.GetByFields(x => x.Valor != 0);
            var itensDto = itens.ProjectedAsCollection();

            var pessoaReferencias = itens.Select(x => x.PessoaReferencia);
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoaReferencias).ToListEmptyWhenNull();

            // Entries are summed per person exactly as in the cashback method.
            var itensDtoGroupBy = itensDto.GroupBy(g => new { g.PessoaReferencia }).Select(s => new
            {
                s.Key.PessoaReferencia,
                Valor = s.Sum(x => x.Valor)
            }).ToListEmptyWhenNull();

            // No positive filter applies here, so zero and negative net balances are returned as
            // well.
            return itensDtoGroupBy.Select(g => new ItemCreditoDebitoClienteDto
            {
                PessoaReferencia = g.PessoaReferencia.ToString(),
                PessoaNome = pessoas.FirstOrDefault(x => x.Id.Equals(g.PessoaReferencia.TryParseReferencia()))?.Nome ?? string.Empty,
                PessoaTelefone = pessoas.FirstOrDefault(x => x.Id.Equals(g.PessoaReferencia.TryParseReferencia()))?.Carteira?.TelefonePrincipal?.ToText ?? string.Empty,
                Valor = g.Valor,
                DescricaoTipoSegmentacao = pessoas.FirstOrDefault(x => x.Id.Equals(g.PessoaReferencia.TryParseReferencia()))?.Segmentacao?.Tipo?.Descricao ?? "Sem segmentação"
            });
        }

        /// <summary>
        /// Lists active persons holding service credits, with each credit linked to the service it
        /// refers to.
        /// </summary>
        public IEnumerable<CreditoServicoRelatorioDto> ObterPessoasComCreditoServicos()
        {
            var specPessoaComCredito = PessoaSpecifications.PorCreditoServico(Domain.Core.EntitySpecification<Pessoa>.Ativo());
            var pessoas = _pessoaRepositoryRead.Find(specPessoaComCredito).ProjectedAsCollectionDto();

            var relatorio = new List<CreditoServicoRelatorioDto>();
            foreach (var pessoa in pessoas)
            {
                // Services are loaded per person, only for persons whose DTO actually has credits.
                if (pessoa.CreditosServicos.Any())
                {
                    var ids = pessoa.CreditosServicos.Select(x => x.ServicoReferencia.TryParseReferencia()).ToList();
                    var servicos = _produtoServicoRepositoryRead.GetIn(servico => servico.Id, ids.ToList()).ProjectedAsCollectionDto();

                    foreach (var pessoaDtoCreditosServico in pessoa.CreditosServicos)
                    {
                        // A credit whose service is not among the loaded services keeps a null
                        // Servico.
                        pessoaDtoCreditosServico.Servico = servicos.FirstOrDefault(x => x.Id.Equals(pessoaDtoCreditosServico.ServicoReferencia));
                    }
                }

                // A person without credits still produces a row, with an empty credit list.
                var countRelatorio = new CreditoServicoRelatorioDto
                {
                    PessoaNome = pessoa.Nome,
                    Telefone = pessoa.TelefoneToText,
                    Creditos = pessoa.CreditosServicos,
                    PessoaDocumento = pessoa.CpfCnpjFormatado
                };

                relatorio.Add(countRelatorio);
            }

            return relatorio;
        }

        /// <summary>
        /// Returns one person's optical records with each prescriber's name filled in.
        /// </summary>
        public IEnumerable<InformacaoOticaDto> ObterInformacoesOticas(string pessoaReferencia)
        {
            var pessoa = _pessoaRepositoryRead.GetById(pessoaReferencia.TryParseReferencia()).ProjectedAsDto();
            // The ?. chain yields null when the person has no physical data, patient data or
            // optical records.
            var referenciaPessoas = pessoa.Fisica?.Paciente?.InformacoesOticas?.Select(x => x.PrescritorReferencia.TryParseReferencia());

            // Prescribers must be active persons registered as Prescritor and among the referenced
            // ids; other persons are ignored.
            var prescritores = _pessoaRepositoryRead.Find(PessoaSpecifications.PorIds(PessoaSpecifications.AtivoPorTipoCadastro(true, Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.Prescritor), referenciaPessoas));

            // When no prescriber is found, prescriber names are left as projected.
            if (prescritores.Any())
            {
                foreach (var informacaoOtica in pessoa.Fisica?.Paciente?.InformacoesOticas)
                {
                    var prescritor = prescritores.FirstOrDefault(x => x.Id.Equals(informacaoOtica.PrescritorReferencia.TryParseReferencia()));
                    // A record whose prescriber was not found gets an empty name.
                    informacaoOtica.PrescritorNome = prescritor.IsNotNull() ? prescritor?.Nome.ToStringEmptyWhenNull() : string.Empty;
                }
            }

            // The same DTO objects that were updated in the loop are returned, or null following
            // the chain above.
            return pessoa.Fisica?.Paciente?.InformacoesOticas;
        }

        /// <summary>
        /// Lists optical prescriptions issued in a period, optionally for one prescriber, enriched
        /// with prescriber, patient and generated-document data.
        /// </summary>
        public IEnumerable<InformacaoOticaDto> ObterPrescricoesOticas(string prescritorReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // The person query selects patients with optical records in the period; a matching
            // patient may also hold records outside it, which are removed at the end.
            var specPessoa = PessoaSpecifications.PorInformacaoOticaPorPeriodo(dataInicial, dataFinal);
            if (!string.IsNullOrEmpty(prescritorReferencia))
            {
                specPessoa = PessoaSpecifications.PorPrescritorInformacaoOtica(specPessoa, prescritorReferencia);
            }

            // ToListEmptyWhenNull materialises the DTOs so the values written in the loop below
            // are still there when the records are selected for return.
            var pessoas = _pessoaRepositoryRead.Find(specPessoa).ProjectedAsCollectionDto().ToListEmptyWhenNull();
            var referenciasPrescritor = pessoas.SelectMany(a => a.Fisica?.Paciente?.InformacoesOticas?.Select(x => x.PrescritorReferencia.TryParseReferencia()));

            // Prescribers are loaded in one query over the references of every patient's records.
            var prescritores = _pessoaRepositoryRead.Find(PessoaSpecifications.PorIds(PessoaSpecifications.AtivoPorTipoCadastro(true, Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.Prescritor), referenciasPrescritor)).ToListEmptyWhenNull();

            var referenciasMovimentacao = pessoas.SelectMany(a => a.Fisica?.Paciente?.InformacoesOticas?.Select(x => x.DavOsGeradoReferencia.TryParseReferencia()));

            // The movements referenced by DavOsGeradoReferencia are loaded in one GetIn call, for
            // the totals.
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, referenciasMovimentacao).ToListEmptyWhenNull();

            foreach (var pessoa in pessoas)
            {
                foreach (var informacaoOtica in pessoa.Fisica?.Paciente?.InformacoesOticas)
                {
                    var prescritor = prescritores.FirstOrDefault(x => x.Id.Equals(informacaoOtica.PrescritorReferencia.TryParseReferencia()));
                    informacaoOtica.PrescritorNome = prescritor.IsNotNull() ? prescritor?.Nome.ToStringEmptyWhenNull() : string.Empty;
                    // PrescritorCbo is filled from the prescriber's physical-person
                    // Prescritor.Numero, or left empty when the prescriber is missing.
                    informacaoOtica.PrescritorCbo = prescritor.IsNotNull() ? prescritor.To<Fisica>()?.Prescritor?.Numero.ToStringEmptyWhenNull() : string.Empty;
                    informacaoOtica.PessoaNome = pessoa.Nome.ToStringEmptyWhenNull();
                    informacaoOtica.PessoaEndereco = pessoa.EnderecoPrincipal.ToText.ToStringEmptyWhenNull();
                    // A record whose referenced movement is not loaded gets a total of 0.
                    informacaoOtica.TotalDavOsGerado = movimentacoes.FirstOrDefault(x => x.Id.Equals(informacaoOtica.DavOsGeradoReferencia.TryParseReferencia()))?.Total ?? 0;
                }
            }

            // Records are filtered again from the start of dataInicial's day to the end of
            // dataFinal's day, dropping out-of-period records of matching patients.
            var informacoesOticas = pessoas.SelectMany(x => x.Fisica?.Paciente?.InformacoesOticas?.Where(y => y.DataEmissao >= dataInicial.Date && y.DataEmissao <= dataFinal.ToFinalDia()));

            // Without a prescriber reference every record in the period is returned.
            if (string.IsNullOrEmpty(prescritorReferencia))
            {
                return informacoesOticas;
            }

            // With a prescriber reference the records are narrowed by exact string match on
            // PrescritorReferencia, since patients found by the query may hold records from other
            // prescribers.
            return informacoesOticas.Where(x => x.PrescritorReferencia.Equals(prescritorReferencia));
        }
    }
}
