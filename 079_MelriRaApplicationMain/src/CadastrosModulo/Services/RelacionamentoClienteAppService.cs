/*
 * Builds customer-relationship and sales reports by composing specification filters over read
 * repositories, then projecting or aggregating the returned entities into DTOs. Most methods build
 * a specification from the inside out, starting from an active (often per-company) base and
 * wrapping it with date, situation, origin or person filters, then run it once and shape the
 * result in memory with LINQ. Several reports chain two queries: the first yields person
 * references, and a GetIn call resolves them to people that are matched back by id. No state is
 * kept between calls beyond the injected repositories, and only ObterMovimentacoesPico runs
 * queries in parallel, one paged loop per sub-period.
 */
using System;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    #region Using's

    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using Core.Contracts.CadastrosModulo;
    using Domain.Core;
    using Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
    using Domain.Main.Aggregates.CadastrosAgg.Animais;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
#pragma warning disable

    using Domain.Main.Aggregates.CadastrosAgg.RelacionamentoCliente;
    using Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
    using Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
    using Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using Domain.Main.Aggregates.MovimentacoesAgg;
    using Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using Dto.Auxiliares.Agendamentos;
    using Dto.Cadastros.Pessoas;
    using Dto.Cadastros.RelacionamentoCliente;
    using Dto.Financeiros.GestaoContratos;
    using Dto.Movimentacoes;
    using Domain.Main.Aggregates.CadastrosAgg.RelacionamentoCliente;
#pragma warning restore
    using Infrastructure.Crosscutting.Dto.Relatorios;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Interfaces;
    using Infrastructure.Crosscutting.Model;
    using Infrastructure.Data.Core.Interfaces;
    using Core.Projections.AuxiliaresProjection;
    using Core.Projections.CadastrosProjection.Pessoas;
    using Core.Projections.CadastrosProjection.RelacionamentoCliente;
    using Core.Projections.FinanceirosProjection;
    using Core.Projections.MovimentacoesProjection;
    using TiposFiltroData = Infrastructure.Crosscutting.Model.TiposFiltroData;

    #endregion

    public class RelacionamentoClienteAppService : IRelacionamentoClienteAppService
    {

        #region constructors

        /// <summary>
        /// Read repositories injected through the constructor; every method in this class queries
        /// them and none of them is written to here.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IGestaoContratoRepositoryRead _gestaoContratoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IEstoqueQuantidadeRepositoryRead _estoqueQuantidadeRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        private readonly IRepositoryRead<Agendamento> _agendamentoRepositoryRead;
        private readonly IRepositoryRead<ItemCreditoDebitoCashback> _itemDebitoCreditoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<Animal> _animalRepositoryRead;

        /// <summary>
        /// Stores each injected repository as given; no fallback is created when an argument is
        /// missing.
        /// </summary>
        public RelacionamentoClienteAppService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IGestaoContratoRepositoryRead gestaoContratoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead, IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead, IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead, IRepositoryRead<Agendamento> agendamentoRepositoryRead, IRepositoryRead<ItemCreditoDebitoCashback> itemDebitoCreditoRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IRepositoryRead<Animal> animalRepositoryRead)
        {
            this._movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            this._gestaoContratoRepositoryRead = gestaoContratoRepositoryRead;
            this._pessoaRepositoryRead = pessoaRepositoryRead;
            this._estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            this._parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            this._parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            this._agendamentoRepositoryRead = agendamentoRepositoryRead;
            this._itemDebitoCreditoRepositoryRead = itemDebitoCreditoRepositoryRead;
            this._produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            this._animalRepositoryRead = animalRepositoryRead;
        }

        #endregion

        public async Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // The filter is composed inside out: active movimentações of the caller's company,
            // then those of the given person, then those whose emission date falls in the range.
            var movimentacoes = await this._movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorPessoa(
                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                        pessoaReferencia),
                    dataInicial,
                    dataFinal));

            // The projection receives the entities already materialized by FindAsync, so no
            // further database access is made here.
            return MovimentacaoProjection.ProjectedAsCollectionHistoricoMovimentacaoPessoaDto(movimentacoes);
        }

        public Task<RelacionamentoClienteDto> ObterEstoqueAcumuladoProdutos(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // The person is loaded synchronously on the calling thread before the Task is created,
            // so this lookup completes even if the returned task is never awaited.
            var pessoa = this._pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(pessoaReferencia));

            // The parcel queries are passed as delegates rather than results, so they run only if
            // and when the RelacionamentoCliente aggregate invokes them; the accumulated stock
            // query, by contrast, runs while the chain is built inside Task.Run.
            return Task.Run(() => RelacionamentoClienteProjection.ProjectedAsDto(RelacionamentoCliente.Criar(pessoa).ComHistoricoAcumuladoProduto(this._estoqueQuantidadeRepositoryRead.ObterEstoqueAcumuladoProdutoPorData(pessoaReferencia, dataInicial, dataFinal)
            ).ComFinanceiroRecebimentos(() => this.ObterValorTotalRecebimentosPendentesPorPessoa(pessoaReferencia), () => this.ObterRecebidosPorPessoa(pessoaReferencia)
            ).ComFinanceiroPagamentos(() => this.ObterParcelasPendentesPagarPorPessoa(pessoaReferencia), () => this.ObterPagosPorPessoa(pessoaReferencia))));
        }

        private IEnumerable<ParcelaRecebimento> ObterValorTotalRecebimentosPendentesPorPessoa(string pessoaReferencia)
        {
            // Pending receivable parcels of the person among active records; unlike the stock
            // history, this query is not limited by the date range or by company.
            return this._parcelaRecebimentoRepositoryRead.Find(
                ParcelaRecebimentoSpecifications.PorSituacaoPendente(
                    ParcelaRecebimentoSpecifications.PorPessoa(
                        EntitySpecification<ParcelaRecebimento>.Ativo(),
                        pessoaReferencia)));
        }

        private IEnumerable<ParcelaRecebimento> ObterRecebidosPorPessoa(string pessoaReferencia)
        {
            // Same base as the pending query but keeps only settled receivable parcels, so the two
            // together split the person's active receivables by situation.
            return this._parcelaRecebimentoRepositoryRead.Find(
                ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
                    ParcelaRecebimentoSpecifications.PorPessoa(
                        EntitySpecification<ParcelaRecebimento>.Ativo(),
                        pessoaReferencia)));
        }

        private IEnumerable<ParcelaPagamento> ObterPagosPorPessoa(string pessoaReferencia)
        {
            // Settled payable parcels of the person, mirroring ObterRecebidosPorPessoa on the
            // payment side.
            return this._parcelaPagamentoRepositoryRead.Find(
                ParcelaPagamentoSpecifications.PorSituacaoQuitada(
                    ParcelaPagamentoSpecifications.PorPessoa(
                        EntitySpecification<ParcelaPagamento>.Ativo(),
                        pessoaReferencia)));
        }

        private IEnumerable<ParcelaPagamento> ObterParcelasPendentesPagarPorPessoa(string pessoaReferencia)
        {
            // Pending payable parcels of the person; together with ObterPagosPorPessoa it feeds
            // the payments part of the relationship DTO.
            return this._parcelaPagamentoRepositoryRead.Find(
                ParcelaPagamentoSpecifications.PorSituacaoPendente(
                    ParcelaPagamentoSpecifications.PorPessoa(
                        EntitySpecification<ParcelaPagamento>.Ativo(),
                        pessoaReferencia)));
        }

        public IEnumerable<GestaoContratoDto> ObterContratosPorPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // Contracts are filtered by inclusion date and person only; no company or active
            // filter is applied here.
            return GestaoContratoProjection.ProjectedAsCollectionDto(this._gestaoContratoRepositoryRead.Find(
                GestaoContratoSpecification.PorPesssoa(
                    GestaoContratoSpecification.PorDataInclusao(dataInicial, dataFinal), pessoaReferencia)));
        }

        public async Task<IEnumerable<AgendamentoDto>> PesquisarPorPessoa(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, IUsuarioIdentity usuaiIdentity)
        {
            // Built inside out: the company's appointments, then the person's, then those not
            // cancelled, then start after dataInicial, then end before dataFinal; both ids are
            // parsed from their string references first.
            var spec = AgendamentoSpecification.PorDataHoraFinalMenorQue(
                AgendamentoSpecification.PorDataHoraInicialMaiorQue(
                    AgendamentoSpecification.PorNaoCancelado(
                        AgendamentoSpecification.PorPessoa(
                    AgendamentoSpecification.PorEmpresa(
                                Domain.Core.HelperObjectId.TryParseReferencia(usuaiIdentity.IdEmpresa)),
                                Domain.Core.HelperObjectId.TryParseReferencia(pessoaReferencia)))
                    , dataInicial), dataFinal);

            // The projection runs on the awaited result, so an empty result yields whatever the
            // projection returns for an empty input.
            var agendamentos = await this._agendamentoRepositoryRead.FindAsync(spec);

            return AgendamentoProjection.ProjectedAsCollectionDto(agendamentos);
        }

        public async Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprar(int dias, IUsuarioIdentity usuarioIdentity)
        {
            // The cutoff is today's date minus the given number of days; for dias = 30 and today
            // 20 March the cutoff is 18 February, and a negative dias moves it into the future.
            var dataFinal = DateTime.Today.AddDays(dias * -1);

            // Active people that are clients other than Consumidor and whose last sale date is on
            // or before the cutoff; the caller's company is not used in this filter.
            var spec = PessoaSpecifications.DataUltimaVendaMenorIgualCrm(
                PessoaSpecifications.ClientesDiferenteConsumidor(
                    EntitySpecification<Pessoa>.Ativo()), dataFinal);

            var result = await this._pessoaRepositoryRead.FindAsync(spec);

            return PessoaProjection.ProjectedAsCollectionPessoaRelatorioDto(result);
        }

        public IEnumerable<UltimaVendaProdutoDto> UltimaVendaProdutos(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Active, saleable product-company records of the caller's company, materialized into
            // a list because it is enumerated several times below.
            var produtoEMpresa = this._produtoServicoEmpresaRepositoryRead.Find(
                ProdutoServicoEmpresaSpecifications.PorVendavel(
                    ProdutoServicoEmpresaSpecifications.PorEmpresa(
                        ProdutoServicoEmpresaSpecifications.PorAtivo(), usuarioIdentity.IdEmpresa), true)).ToListEmptyWhenNull();

            // Concluded, active movimentações of the company emitted in the range that contain any
            // of the saleable products, restricted to origin code 101 and excluding the devolução
            // nature of operation.
            var spec = MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                MovimentacaoSpecification.And(
                    MovimentacaoSpecification.PorProdutoServicoReferencia
                        (MovimentacaoSpecification.PorDataEmissao(
                                     MovimentacaoSpecification.PorSituacaoConcluido(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                                     dataInicial, dataFinal),
                            produtoEMpresa.Select(x => x.ProdutoServicoReferencia).ToArray()),
                    MovimentacaoSpecification.PorOrigem(101)));

            // In memory, only sale-nature movimentações are kept, then their non-cancelled
            // fiscal-document items whose operation moves both stock and finance; the distinct
            // product references of those items form the sold set.
            var itensMovimentados = this._movimentacaoRepositoryRead.Find(spec)
                .Where(x => x.IsNaturezaVenda())
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>()
                 .Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque
                && i.OperacaoFiscal.MovimentaFinanceiro)).Select(x => x.ProdutoServico.ProdutoServicoReferencia).Distinct().ToListEmptyWhenNull();

            // Product ids of the company's saleable catalog minus the sold references give the
            // products with no qualifying sale in the range.
            var produtosNuncaVendidos = produtoEMpresa.Select(x => x.ProdutoServico.Id).Except(itensMovimentados).ToListEmptyWhenNull();

            // Services are dropped, leaving only goods; a product with no ProdutoServicoProxy gets
            // a null barcode, and rows are sorted by internal code as a string.
            var produtosDto = produtoEMpresa
                .Select(x => x.ProdutoServico).Where(y => y.Id.In(produtosNuncaVendidos.ToArray())).Where(x => x.ObterTipo() != TipoProdutoServico.Servico).Select(g => new UltimaVendaProdutoDto
                {
                    CodigoInterno = g.CodigoInterno.ToStringEmptyWhenNull(),
                    CodigoBarras = g.ProdutoServicoProxy?.CodigoBarras.ToStringEmptyWhenNull(),
                    DescricaoProduto = g.Descricao.ToStringEmptyWhenNull(),
                }).OrderBy(x => x.CodigoInterno);
            // The ordered query is materialized here, so the caller receives a finished list
            // rather than a deferred sequence.
            return produtosDto.ToListEmptyWhenNull();
        }

        public IEnumerable<AniversarianteDto> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, int tipoPessoa, int ordenacao)
        {
            // Pure delegation: the repository applies the date range, person type and ordering.
            return this._pessoaRepositoryRead.ObterAniversariantes(dataInicial, dataFinal, tipoPessoa, ordenacao);
        }

        public IEnumerable<PessoaMalaDiretaDto> ObterPessoaMalaDiretaSegmentacao(int mes, string idTipoSegmentacao, int ordenacao)
        {
            // The repository selects people by month and applies the ordering; segmentation type
            // is filtered afterwards in memory.
            var result = this._pessoaRepositoryRead.ObterPessoaPorMesSegmentacao(mes, ordenacao);

            // With no segmentation id the full result is returned; otherwise only people whose
            // segmentation type id is present and equal to the given id are kept, which drops
            // anyone without a segmentation.
            if (!HelperString.IsNullOrEmpty(idTipoSegmentacao))
                return result.Where(x => HelperObject.IsNotNull(x.IdTipoSegmentacao) && x.IdTipoSegmentacao.Equals(idTipoSegmentacao));

            return result;
        }

        public IEnumerable<PessoaMalaDiretaDto> ObterPessoaMalaDiretaAgendamento(DateTime dataInicial, DateTime dataFinal)
        {
            // Non-cancelled appointments in the range for all companies, since no company filter
            // is added to this specification.
            var agendamentos = this._agendamentoRepositoryRead.Find(
                AgendamentoSpecification.PorDataHoraFinalMenorQue(
                     AgendamentoSpecification.PorDataHoraInicialMaiorQue(
                         AgendamentoSpecification.PorNaoCancelado(), dataInicial), dataFinal));

            // Several appointments of the same person produce repeated references, but GetIn
            // resolves them to the people found, so each returned person yields one row; missing
            // contact data leaves the field null, and a missing segmentation sets Data to
            // DateTime.MinValue.
            return this._pessoaRepositoryRead.GetIn(x => x.Id, agendamentos.Select(x => x.PessoaReferencia)).ToArray().Select(pessoa => new PessoaMalaDiretaDto
            {
                PessoaReferencia = pessoa.Id.ToStringEmptyWhenDefault(),
                Email = pessoa.Carteira?.EmailPrincipal?.Endereco,
                Nome = pessoa.Nome,
                Data = pessoa.Segmentacao?.Data ?? DateTime.MinValue,
                WhatsApp = pessoa.Carteira?.TelefoneWhatsApp?.Numero,
                Celular = pessoa.Carteira?.Celulares?.FirstOrDefault()?.Numero,
                Telefone = pessoa.Carteira?.TelefonePrincipal?.Numero,
                UltimaVenda = pessoa.Cliente?.DataUltimaVenda,
                IdTipoSegmentacao = pessoa.Segmentacao?.Tipo?.Id.ToStringEmptyWhenDefault(),
                DescricaoTipoSegmentacao = pessoa.Segmentacao?.Tipo?.Descricao.ToStringEmptyWhenNull()
            }).ToListEmptyWhenNull();
        }

        public IEnumerable<AnimalAniversarianteDto> ObterAnimaisAniversariantes(DateTime dataInicial, DateTime dataFinal, int ordenacao)
        {
            // The period is turned into an object that offers the months it covers, a containment
            // test and a position used for ordering.
            var periodo = PeriodoAniversario.Criar(dataInicial, dataFinal);

            // Two-stage filter: the database narrows active animals to the period's birth months,
            // then Contem keeps only birthdays inside the exact period, so an animal born on the
            // 2nd is dropped from a 10th-to-20th window of the same month.
            var animais = this._animalRepositoryRead.Find(AnimalSpecifications.PorMesesNascimento(EntitySpecification<Animal>.Ativo(), periodo.Meses))
                .Where(animal => periodo.Contem(animal.DataNascimento)).ToList();

            // Owners are loaded in a single query for all animal references, avoiding one lookup
            // per animal.
            var pessoas = this._pessoaRepositoryRead.GetIn(x => x.Id, animais.Select(x => x.PessoaReferencia)).ToArray();

            // SetarPessoa attaches the owner found in the loaded list; an animal whose owner was
            // not loaded leaves owner name, phone and email null.
            var response = animais.Select(x => x.SetarPessoa(pessoas)).ToList().Select(animal => new AnimalAniversarianteDto
                {
                    Nome = animal.Nome.ToStringOrEmpty(),
                    DataNascimento = animal.DataNascimento,
                    NomeProprietario = animal.Pessoa?.Nome.ToStringOrEmpty(),
                    Telefone = animal.Pessoa?.Carteira.TelefoneWhatsApp?.Numero.ToStringOrEmpty(),
                    Email = animal.Pessoa?.Carteira?.EmailPrincipal?.Endereco.ToStringEmptyWhenNull()
                })
                .ToList();

            // Ordenacao 1 sorts by animal name; any other value orders by the birthday's position
            // in the period.
            if (ordenacao == 1)
                return response.OrderBy(x => x.Nome).ToList();

            // Ordering by position rather than by full birth date means the year of birth does not
            // affect the order.
            return response.OrderBy(x => periodo.Posicao(x.DataNascimento)).ToList();
        }

        public IEnumerable<PessoaDto> ObterPessoasPorTipoCadastro(TipoPessoaCadastro tipo, bool ativo, IUsuarioIdentity usuarioIdentity)
        {
            // The specification uses only the active flag and the registration type; the caller's
            // company does not take part in the filter.
            var spec = PessoaSpecifications.AtivoPorTipoCadastro(ativo, tipo);

            var pessoas = this._pessoaRepositoryRead.Find(spec);

            return PessoaProjection.ProjectedAsCollectionDto(pessoas);
        }

        public IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback()
        {
            // Entries with zero value are skipped since they would not change a person's balance.
            var response = this._itemDebitoCreditoRepositoryRead.GetByFields(f => f.Valor != 0);

            var listResponse = ItemCreditoDebitoCashbackProjection.ProjectedAsCollection(response);

            // The references are enumerated again by GetIn and by the grouping below, so the
            // repository result must support repeated enumeration.
            var ids = response.Select(x => x.PessoaReferencia);

            var pessoas = this._pessoaRepositoryRead.GetIn(x => x.Id, ids).ToList();

            // Entries are summed per person, so a person with +50 and −20 ends with a balance of
            // 30; the name is matched by parsing the reference back to an id, and an unmatched
            // person gets an empty name.
            return listResponse.GroupBy(g => new { g.PessoaReferencia })
                .Select(s => new
                {
                    s.Key.PessoaReferencia,
                    Valor = s.Sum(x => x.Valor)
                }).ToListEmptyWhenNull().Select(g => new ItemCreditoDebitoCashbackDto
                {
                    PessoaReferencia = g.PessoaReferencia.ToString(),
                    PessoaNome =
                        pessoas.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(g.PessoaReferencia)))?.Nome ?? string.Empty,
                    Valor = g.Valor
                });
        }

        public IEnumerable<MovimentacaoPorPessoaDto> VendasPorCliente(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Concluded PDV movimentações of the company, emitted in the range with normal
            // emission purpose, passed through the NFC-e filter that separates them from the
            // financial-item movimentação.
            var vendas = this._movimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorFinalidadeEmissaoNormal(MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorSituacaoConcluido(
                    MovimentacaoSpecification.PorOrigem(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), (int)TipoOrigemMovimentacao.PDV)), dataInicial, dataFinal))));

            // A sale is kept only if every auxiliary item's fiscal operation moves stock and
            // finance, a null operation counting as false; a sale with no such items passes
            // because All is true on an empty sequence.
            var group = vendas.Where(x => x.Itens.OfType<IItemDocumentoAuxiliar>().All(y => (y.OperacaoFiscal?.MovimentaEstoque ?? false) &&
                (y.OperacaoFiscal?.MovimentaFinanceiro ?? false))).GroupBy(m => new { m.Pessoa.PessoaReferencia, m.Pessoa.Nome }).Select(m => new
                {
                    m.Key.PessoaReferencia,
                    m.Key.Nome,
                    UltimaVenda = m.Last().DataHoraEmissao,
                    Total = m.Sum(x => x.Total)
                }).ToListEmptyWhenNull();

            return group.Select(g => new MovimentacaoPorPessoaDto
            {
                Total = g.Total,
                Nome = g.Nome,
                Participacao = group.Sum(x => x.Total) != 0 ? (g.Total * 100) / (group.Sum(x => x.Total)) : 0,
                DataUltimaMovimentacao = g.UltimaVenda
            });
        }

        public IEnumerable<VendasPorProdutoDto> VendasPorProduto(DateTime dataInicial, DateTime dataFinal, int preco, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            var spec = EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);
            // Same base filters as VendasPorCliente, without the NFC-e filter, so every concluded
            // normal PDV sale in the range is considered.
            spec = MovimentacaoSpecification.PorFinalidadeEmissaoNormal(MovimentacaoSpecification.PorDataEmissao(MovimentacaoSpecification.PorSituacaoConcluido(MovimentacaoSpecification.PorOrigem(spec, (int)TipoOrigemMovimentacao.PDV)), dataInicial, dataFinal));

            var vendas = this._movimentacaoRepositoryRead.Find(spec);

            //consolidar por empresa
            var empresasConsolidadas = vendas.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia })
                .Select(x => new
                {
                    Cnpj = x.Last().Empresa.CpfCnpjFormatado,
                    Nome = x.Last().Empresa.Nome,
                    EmpresaReferencia = x.Key.PessoaReferencia
                }).ToListEmptyWhenNull();

            var dtoRetorno = new List<VendasPorProdutoDto>();

            foreach (var empresa in empresasConsolidadas)
            {
                // Items of that company's sales that are not cancelled and whose fiscal operation
                // moves both stock and finance; here a null operation is not coalesced as it is in
                // VendasPorCliente.
                var itens = vendas.Where(m => m.EmpresaReferencia.Equals(empresa.EmpresaReferencia))
                    .SelectMany(m => m.Itens.OfType<IItemDocumentoAuxiliar>()
                    .Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro));

                // Product-company records for the items' references are loaded per company, one
                // query per loop pass.
                var produtosEmpresa = this._produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, itens.Select(i => i.ProdutoServicoEmpresaReferencia), usuarioIdentity);

                // Items are grouped by internal code and description; price is the rounded average
                // unit price, so prices 10 and 11 give 10.50, while quantity and total are sums;
                // each group is matched to a product-company record by internal code.
                var itensSemProduto = itens.GroupBy(g => new { g.ProdutoServico.CodigoInterno, g.ProdutoServico.Descricao }).Select(s => new
                {
                    s.Key.CodigoInterno,
                    s.Key.Descricao,
                    PrecoUnitario = HelperDecimal.ArredondarParaDuasCasasDecimais(s.Average(x => x.PrecoUnitario)),
                    Quantidade = s.Sum(x => x.Quantidade),
                    TotalVenda = s.Sum(x => x.Total)
                }).ToListEmptyWhenNull().Select(g => new { Item = g, ProdutoEmpresa = produtosEmpresa.OfType<ProdutoEmpresa>().FirstOrDefault(x => x.ProdutoServico.CodigoInterno.Equals(g.CodigoInterno)) }).Select(a => new { Item = a, CustoEmpresa = ((ProdutoServicoEmpresa)a.ProdutoEmpresa)?.ValorCusto }).Select(
                                    g => new VendasPorProdutoDto
                                    {
                                        Descricao = g.Item.Item.Descricao,
                                        Quantidade = g.Item.Item.Quantidade,
                                        CodigoInterno = g.Item.Item.CodigoInterno,
                                        Venda = g.Item.Item.PrecoUnitario,
                                        TotalVenda = g.Item.Item.TotalVenda,
                                        CnpjEmpresa = empresa.Cnpj.ToStringEmptyWhenNull(),
                                        NomeEmpresa = empresa.Nome.ToStringEmptyWhenNull()
                                    }).ToList();

                // Rows are appended company by company, so the same product sold by two companies
                // appears once per company.
                dtoRetorno.AddRange(itensSemProduto);
            }

            return dtoRetorno;
        }

        public IEnumerable<ClienteInadimplenteDto> ObterClientesInadimplentes(int numeroRegistros)
        {
            return this._pessoaRepositoryRead.ObterClientesInadimplentes(numeroRegistros);
        }

        public async Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>> VendedoresMaisVendem(
            DateTime dataInicial,
            DateTime dataFinal,
            string idVendedor,
            IUsuarioIdentity usuarioIdentity)
        {
            // Normal-purpose PDV movimentações of the company in the date range with the
            // Comprovado situation, built inside out from the active-per-company base.
            var spec = MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                 MovimentacaoSpecification.PorOrigem(
                     MovimentacaoSpecification.PorSituacao(
                         MovimentacaoSpecification.PorDataEmissao(
                             EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                                 usuarioIdentity.IdEmpresa)
                             , dataInicial, dataFinal)
                         , (int)TipoMovimentacao.Comprovado),
                     (int)TipoOrigemMovimentacao.PDV));

            // The vendor filter is added to the query only when an id is given; otherwise all
            // vendors are reported.
            if (!string.IsNullOrEmpty(idVendedor))
            {
                spec = MovimentacaoSpecification.PorVendedor(spec, idVendedor);
            }

            var result = await this._movimentacaoRepositoryRead.FindAsync(spec);

            // Each qualifying item becomes one row; fiscal fields fall back to empty strings when
            // the movimentação cannot be converted to the fiscal document type, and the vendor id
            // comes from the item, not the movimentação.
            var itensMovimentados = result.SelectMany(movimentacao =>
                movimentacao.Itens.OfType<IItemDocumentoAuxiliar>()
                    .Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro)
                    .Select(item => new DadosRelatorioItensMovimentadosPorVendedorDto
                    {
                        Origem = movimentacao.Tipo.RetornarDescricao(),
                        NaturezaOperacao = HelperObject.To<DocumentoFiscalEletronico>(movimentacao)?.NaturezaOperacao.Descricao ?? string.Empty,
                        Data = movimentacao.DataHoraEmissao.Date,
                        Modelo = HelperObject.To<DocumentoFiscal>(movimentacao)?.Modelo.Modelo ?? string.Empty,
                        NumeroMovimentacao = movimentacao.Numero,
                        Serie = HelperObject.To<DocumentoFiscal>(movimentacao)?.Serie ?? string.Empty,
                        Pessoa = movimentacao.Pessoa?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
                        VendedorId = item.VendedorReferencia.ToStringEmptyWhenDefault(),
                        NumeroItem = item.Numero,
                        Codigo = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                        Quantidade = item.Quantidade,
                        PrecoUnitario = item.PrecoUnitario,
                        Desconto = item.TotalDesconto,
                        Outras = item.TotalOutrasDespesas,
                        TotalLiquido = item.TotalLiquido,
                        Cancelado = item.Cancelado
                    })).ToListEmptyWhenNull();

            // Returning early avoids the vendor lookup when no item qualified.
            if (!itensMovimentados.Any())
            {
                return Enumerable.Empty<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>();
            }

            // Vendor references are taken from all items, including cancelled or filtered ones,
            // which may load more people than needed but no fewer.
            var idsVendedores = result.SelectMany(m => m.Itens.Select(item => item.VendedorReferencia));
            var pessoasVendedoras = this._pessoaRepositoryRead.GetIn(x => x.Id, idsVendedores);

            foreach (var item in itensMovimentados)
            {
                // The item stores the vendor id as a string, so it is parsed back to an id before
                // comparing with the loaded people.
                var pessoaVendedora = pessoasVendedoras.FirstOrDefault(vendedor => vendedor.Id.Equals(HelperObjectId.TryParseReferencia(item.VendedorId)));
                // Items whose vendor was not found, or that have no vendor, are labelled Não
                // informado and grouped together below.
                item.VendedorNome = pessoaVendedora?.Nome.ToStringEmptyWhenNull() ?? "Não informado";
            }

            // With a vendor id, rows are filtered again by the item's own vendor, so items of
            // another vendor inside a matching movimentação are excluded.
            var itens = string.IsNullOrEmpty(idVendedor) ? itensMovimentados : itensMovimentados.Where(item => item.VendedorId.Equals(idVendedor));

            // Net totals are summed per vendor id and name; for example, items of 40 and 60 for
            // one vendor give a total of 100.
            return itens.GroupBy(item => new { item.VendedorId, item.VendedorNome })
                .Select(item => new DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto
                {
                    VendedorId = item.Key.VendedorId,
                    VendedorNome = item.Key.VendedorNome,
                    Total = item.Sum(x => x.TotalLiquido)
                });
        }

        public IEnumerable<VendaPeriodoDto> ObterMovimentacoesPico(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // The range is split into sub-periods, each given as a start (Item1) and end (Item2)
            // and queried independently.
            var periodos = HelperDateTime.QuebrarPeriodoEmDias(dataInicial, dataFinal);
            // A concurrent bag is used because the parallel loop adds results from several threads
            // at once.
            var resultadosParciais = new System.Collections.Concurrent.ConcurrentBag<List<Movimentacao>>();

            // Uses half the processor count but at least 2, so 8 cores give 4 parallel queries and
            // 2 cores give 2.
            var options = new ParallelOptions
            {
                MaxDegreeOfParallelism = Math.Max(2, Environment.ProcessorCount / 2)
            };

            Parallel.ForEach(periodos, options, periodo =>
            {
                // Per sub-period: active Comprovado PDV movimentações of the company, filtered by
                // emission date-time within the sub-period, normal purpose and the NFC-e filter.
                var spec = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                        MovimentacaoSpecification.PorDataHora(
                            MovimentacaoSpecification.PorOrigem(
                                MovimentacaoSpecification.PorSituacao(
                                    EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), (int)TipoMovimentacao.Comprovado), (int)TipoOrigemMovimentacao.PDV), new TiposFiltroData.Emissao(), periodo.Item1, periodo.Item2)));

                // Each parallel iteration has its own skip counter and list, so no state is shared
                // between threads until the bag.
                var skip = 0;
                List<Movimentacao> resultadoDoLote;
                var resultadoPeriodo = new List<Movimentacao>();

                // Pages of 500 are fetched until a page comes back empty, so 1,200 records take
                // four queries: 500, 500, 200 and a final empty one.
                do
                {
                    resultadoDoLote = _movimentacaoRepositoryRead.FindPaged(spec.SatisfiedBy(), skip, 500).ToList();
                    skip += 500;
                    resultadoPeriodo.AddRange(resultadoDoLote);
                } while (resultadoDoLote.Any());

                // Sub-periods with no movimentações are not added to the bag.
                if (resultadoPeriodo.Any())
                {
                    resultadosParciais.Add(resultadoPeriodo);
                }
            });

            // The bag has no order, so results from different days are merged in arbitrary order;
            // only movimentações whose auxiliary items all move stock and finance are kept, as in
            // VendasPorCliente.
            var response = resultadosParciais.SelectMany(x => x).Where(x => x.Itens.OfType<IItemDocumentoAuxiliar>().All(y => (y.OperacaoFiscal?.MovimentaEstoque ?? false) &&
                  (y.OperacaoFiscal?.MovimentaFinanceiro ?? false))).ToList();

            // Any ordering of the report is left to the projection, since the merged list is
            // unordered.
            return RelacionamentoClienteProjection.ProjectedAsCollectionMovimentacaoRelatorioBaseDto(response);
        }

        public async Task<IEnumerable<PessoaDto>> ObterPessoasComContratoAtivo(IUsuarioIdentity usuarioIdentity)
        {
            // Active contracts of the caller's company; their person references drive the people
            // lookup.
            var gestaoContrato = await this._gestaoContratoRepositoryRead.FindAsync(EntityEmpresaSpecification<GestaoContrato>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa));

            // GetIn resolves the references to people, so a person with several contracts is
            // listed once per person returned.
            return PessoaProjection.ProjectedAsCollectionDto(this._pessoaRepositoryRead.GetIn(x => x.Id, gestaoContrato.Select(y => y.PessoaReferencia)));
        }

        public IEnumerable<PessoaRelatorioDto> ClientesPagaramDivida(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Settled receivable parcels whose settlement date falls in the range identify the
            // people who paid something in the period.
            var pessoasBaixaramDivida = this._parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoQuitada(ParcelaRecebimentoSpecifications.PorQuitacao(EntitySpecification<ParcelaRecebimento>.Ativo(), dataInicial, dataFinal)));

            // All active pending receivable parcels, not limited by date, company or person,
            // determine who still owes.
            var parcelasPendentes = this._parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendente(EntitySpecification<ParcelaRecebimento>.Ativo()));

            // Payers are reduced to distinct people, excluding Consumidor instances.
            var todosClientes = pessoasBaixaramDivida.Select(x => x.Pessoa).Where(y => y.IsNot<Consumidor>()).DistinctBy(x => x.Id).ToListEmptyWhenNull();

            // Ids of everyone with at least one pending parcel, deduplicated.
            var idsPessoasAindaDevem = parcelasPendentes.Select(x => x.Pessoa.Id).DistinctBy(x => x).ToListEmptyWhenNull();

            // Only payers with no pending parcel remain: A who paid in the range and owes nothing
            // is listed, while B who paid but still has an open parcel is not.
            return PessoaProjection.ProjectedAsCollectionPessoaRelatorioDto(todosClientes.Where(x => !x.Id.In(idsPessoasAindaDevem.ToArray())).ToListEmptyWhenNull().ToList());
        }
    }
}
