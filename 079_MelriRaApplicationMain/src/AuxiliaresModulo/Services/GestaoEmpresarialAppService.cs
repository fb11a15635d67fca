/*
 * Answers management-report queries for the caller's IUsuarioIdentity. Each public method casts
 * the Informacao of a PesquisaDto to a query-specific DTO, builds a filter from it, reads through
 * one of the injected read repositories and projects the entities into report DTOs. Movements,
 * transport documents and payment and receipt instalments are fetched one page at a time using
 * Pagina and RegistrosPorPagina; the other reads are unpaged. Some results are enriched after the
 * read: movement items get department, product, stock and subgroup data from batch lookups,
 * receipts get boleto anticipation data, and people get their overdue amount.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Itens;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Departamentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Every public method is synchronous. Paged Find calls are awaited by reading Task.Result, so
    /// the calling thread blocks until the repository answers.
    /// </summary>
    public class GestaoEmpresarialAppService : IGestaoEmpresarialAppService
    {
        /// <summary>
        /// Read repositories that are assigned once in the constructor and never replaced, so one
        /// instance can serve repeated queries without holding any per-query state.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IRepositoryRead<Estoque> _estoqueRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<Departamento> _departamentoRepositoryRead;
        private readonly IRepositoryRead<SubGrupo> _subGrupoRepositoryRead;
        private readonly IConhecimentoTransporteEletronicoRepositoryRead _conhecimentoTransporteEletronicoRepositoryRead;
        private readonly IBoletoRepositoryRead _boletoRepositoryRead;

        /// <summary>
        /// Receives all twelve repositories by injection. Constructor parameter order differs from
        /// field order, so match parameters to fields by name when adding a dependency.
        /// </summary>
        public GestaoEmpresarialAppService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                         IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
                                         IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead,
                                         IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
                                         IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                         IPessoaRepositoryRead pessoaRepositoryRead,
                                         IRepositoryRead<Departamento> departamentoRepositoryRead,
                                         IProdutoServicoRepositoryRead produtoServicoRepositoryRead,
                                         IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
                                         IConhecimentoTransporteEletronicoRepositoryRead conhecimentoTransporteEletronicoRepositoryRead,
                                         IBoletoRepositoryRead boletoRepositoryRead,
                                         IRepositoryRead<Estoque> estoqueRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _departamentoRepositoryRead = departamentoRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
            _conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
            _boletoRepositoryRead = boletoRepositoryRead;
            _estoqueRepositoryRead = estoqueRepositoryRead;
        }

        /// <summary>
        /// Returns one page of movements for the caller's company, filtered by origin, situation
        /// and a date range, in the projection used by the management screens.
        /// </summary>
        public IEnumerable<MovimentacaoGestaoEmpresarialDto> ObterMovimentacoes(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            // The cast uses 'as', so the query DTO must be a
            // PesquisaGestaoEmpresarialMovimentacaoDto for the property reads below to work.
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialMovimentacaoDto;

            // RegistrosPorPagina is cast to int before being passed as the page size, and the call
            // blocks on Result to take the page's Lista.
            var movimentacoes = _movimentacaoRepositoryRead.Find(ObterSpecificationMovimentacao(pesquisa, usuarioIdentity), pagina: pesquisa.Pagina, registrosPorPagina: (int)pesquisa.RegistrosPorPagina).Result.Lista;

            return MovimentacaoProjection.ProjectedAsGestaoEmpresarialCollectionDto(movimentacoes);
        }

        /// <summary>
        /// Builds the movement filter shared by the list, item and chart queries: company AND
        /// origin/situation AND date range. Changing it changes all three reports together.
        /// </summary>
        private ISpecification<Movimentacao> ObterSpecificationMovimentacao(PesquisaGestaoEmpresarialMovimentacaoDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var specificationEmpresa = EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa);
            // Only the Codigo values of the selected situation and origin are passed on, so both
            // must be set on the query DTO.
            var specificationOrigemSituacao = MovimentacaoSpecification.PorOrigemESituacao(pesquisa.SituacaoMovimentacao.Codigo, pesquisa.OrigemMovimentacao.Codigo);

            ISpecification<Movimentacao> specificationDateHour;

            // FiltroDataHora chooses which timestamp the inclusive range
            // DataHoraInicial..DataHoraFinal is applied to.
            switch (pesquisa.FiltroDataHora)
            {
                case FiltroDataHoraMovimentacao.DataHoraEmissao:
                    // Both bounds use >= and <=, so a movement emitted exactly at DataHoraInicial
                    // or DataHoraFinal is included.
                    specificationDateHour = new AndSpecification<Movimentacao>(
                                                new DirectSpecification<Movimentacao>(m => m.DataHoraEmissao >= pesquisa.DataHoraInicial),
                                                new DirectSpecification<Movimentacao>(m => m.DataHoraEmissao <= pesquisa.DataHoraFinal));
                    break;
                case FiltroDataHoraMovimentacao.DataHoraEntradaSaida:
                    // Only NotaFiscal carries DataHoraEntradaSaida. The 'is NotaFiscal' test in
                    // each bound means any other kind of movement never matches this branch.
                    specificationDateHour = new AndSpecification<Movimentacao>(
                                                    new DirectSpecification<Movimentacao>(m => m is NotaFiscal &&
                                                                                               ((NotaFiscal)m).DataHoraEntradaSaida >= pesquisa.DataHoraInicial),
                                                    new DirectSpecification<Movimentacao>(m => m is NotaFiscal &&
                                                                                               ((NotaFiscal)m).DataHoraEntradaSaida <= pesquisa.DataHoraFinal));
                    break;
                default:
                    // Any other filter value throws NotImplementedException. A new
                    // FiltroDataHoraMovimentacao member needs its own case here.
                    throw new NotImplementedException();
            }

            // Nesting order does not change the result, because every part is combined with AND.
            var specification = new AndSpecification<Movimentacao>(new AndSpecification<Movimentacao>(specificationEmpresa, specificationOrigemSituacao), specificationDateHour);

            return specification;
        }

        /// <summary>
        /// Returns the items of one page of movements. Each item is completed from lookups that are
        /// loaded once for the whole page, not once per item.
        /// </summary>
        public IEnumerable<ItemMovimentacaoDto> ObterItensMovimentacoes(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialMovimentacaoDto;

            // The page is selected by the same specification as ObterMovimentacoes, so both
            // reports see the same movements for the same query.
            var itensDto = ItemMovimentacaoProjection.ProjectedAsCollectionItemMovimentacaoDto(_movimentacaoRepositoryRead
                                                                                                        .Find(ObterSpecificationMovimentacao(pesquisa, usuarioIdentity), pagina: pesquisa.Pagina, registrosPorPagina: (int)pesquisa.RegistrosPorPagina)
                                                                                                        .Result.Lista);

            // Every active department is loaded, not only the ones referenced by the items. The
            // list is empty rather than null when none exist.
            var departamentos = _departamentoRepositoryRead.Find(EntitySpecification<Departamento>.Ativo()).ToListEmptyWhenNull();

            // Products are fetched in one GetIn call over the product ids parsed from all items.
            // Repeated ids across items point to the same entity.
            var produtosServicos = _produtoServicoRepositoryRead.GetIn(x => x.Id, itensDto.Select(x => x.Item.ProdutoServico.Id.TryParseReferencia()));

            // Stocks are fetched the same way, using the stock id on each item.
            var estoques = _estoqueRepositoryRead.GetIn(x => x.Id, itensDto.Select(x => x.Item.Estoque.Id.TryParseReferencia()));

            // Subgroups depend on the products loaded above, so this lookup must come after the
            // product lookup.
            var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, produtosServicos.Select(x => x.SubGrupoReferencia));

            // Shared output list. Filled from parallel workers, so every write goes through the
            // lock below.
            var resultadoPreenchido = new List<ItemMovimentacaoDto>();

            // Each item is completed on its own worker. The final list therefore follows
            // completion order, not the order of the page.
            Parallel.ForEach(itensDto, x =>
            {
                // The product is matched by the parsed reference id. Its SubGrupoReferencia is
                // read right after without a null check.
                var produtoServico = produtosServicos.FirstOrDefault(s => s.Id.Equals(x.Item.ProdutoServico.Id.TryParseReferencia()));
                var estoque = estoques?.FirstOrDefault(s => s.Id.Equals(x.Item.Estoque.Id.TryParseReferencia())); ;

                // Group and subgroup are filled only when the product has a subgroup reference.
                // Otherwise they keep what the projection produced.
                if (!produtoServico.SubGrupoReferencia.IsDefaultOrEmpty())
                {
                    var subGrupo = subGrupos.FirstOrDefault(y => y.Id.Equals(produtoServico.SubGrupoReferencia));
                    // Grupo takes the subgroup's GrupoDescricao, which is empty when the
                    // description is null. Grupo is null when no loaded subgroup matches the
                    // reference.
                    x.Grupo = subGrupo?.GrupoDescricao.ToStringEmptyWhenNull();
                    x.Item.SubGrupo = subGrupo?.ProjectedAsDto();
                }

                // Falls back to the text "Não especificado" when the item's department reference
                // matches no active department.
                x.Item.DepartamentoDescricao = departamentos.FirstOrDefault(a => a.Id.Equals(x.Item.DepartamentoReferencia.TryParseReferencia()))?.Descricao ?? "Não especificado";

                // Stock balance is 0 when no stock entity matches the item, for example when the
                // item's stock id does not parse to a loaded id.
                x.SaldoAtualEstoque = estoque?.QuantidadeSaldo ?? 0;

                // The placeholder objects (the DtoNull types) are swapped for plain empty DTOs.
                // Each check tests the exact type, so a subclass of the placeholder is left in
                // place.
                if (x.Pessoa.IsExactlyObject<PessoaDtoNull>())
                    x.Pessoa = new PessoaDto();

                if (x.Item.EstoqueInformado.IsExactlyObject<EstoqueDtoNull>())
                    x.Item.EstoqueInformado = new EstoqueDto();

                if (x.Item.SubGrupo.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.Grupos.SubGrupoDtoNull>())
                    x.Item.SubGrupo = new MelriRa.Application.Main.Dto.Cadastros.Grupos.SubGrupoDto();

                if (x.Item.FatorConversao.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.FatoresConversao.FatorConversaoDtoNull>())
                    x.Item.FatorConversao = new MelriRa.Application.Main.Dto.Cadastros.FatoresConversao.FatorConversaoDto();

                if (x.Item.VendedorResponsavel.IsExactlyObject<PessoaDtoNull>())
                    x.Item.VendedorResponsavel = new PessoaDto();

                if (x.Item.TecnicoResponsavel.IsExactlyObject<PessoaDtoNull>())
                    x.Item.TecnicoResponsavel = new PessoaDto();

                if (x.Item.TabelaPreco.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDtoNull>())
                    x.Item.TabelaPreco = new MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto();

                if (x.Item.Setor.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDtoNull>())
                    x.Item.Setor = new MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDto();

                if (x.Item.Localizacao.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.Localizacoes.LocalizacaoDtoNull>())
                    x.Item.Localizacao = new MelriRa.Application.Main.Dto.Cadastros.Localizacoes.LocalizacaoDto();


                if (x.Item.CondicaoEspecial.IsExactlyObject<CondicaoEspecialDtoNull>())
                    x.Item.CondicaoEspecial = new CondicaoEspecialDto();

                // List<T> is not safe for concurrent Add, so the lock on the list itself
                // serialises the appends from the workers.
                lock (resultadoPreenchido)
                    resultadoPreenchido.Add(x);
            });

            return resultadoPreenchido;

        }

        /// <summary>
        /// Returns a slim record per movement (emission time, situation code, type, total) for
        /// charts. It reads every matching movement, with no paging.
        /// </summary>
        public IEnumerable<MovimentacaoGraficoDto> ObterMovimentacoesParaGraficos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialMovimentacaoDto;

            // Starts from the shared movement filter, then narrows it with the two chart-specific
            // wrappers from MovimentacaoSpecification.
            var specificationMovimentacao = ObterSpecificationMovimentacao(pesquisa, usuarioIdentity);
            specificationMovimentacao = MovimentacaoSpecification.PorNaturezaOperacaoGraficos(MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(specificationMovimentacao));

            // Each movement is copied into a MovimentacaoGraficoDto with only the four fields the
            // charts use. An empty result gives an empty list.
            return _movimentacaoRepositoryRead.Find(specificationMovimentacao)
                                                            .Select(movimentacao => new MovimentacaoGraficoDto()
                                                            {
                                                                DataHoraEmissao = movimentacao.DataHoraEmissao,
                                                                Situacao = movimentacao.Situacao.Codigo,
                                                                Tipo = movimentacao.Tipo,
                                                                Total = movimentacao.Total
                                                            })
                                                            .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Passes the nozzle, time range, status and user straight to the repository's own fuelling
        /// query. No filtering or projection happens here.
        /// </summary>
        public IEnumerable<AbastecimentoResumoDto> ObterAbastecimentos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdenty)
        {
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialMovimentacaoAbastecimentoDto;
            return _movimentacaoRepositoryRead.ObterAbastecimentos(pesquisa.Bico, pesquisa.DataHoraInicial, pesquisa.DataHoraFinal, pesquisa.StatusDoAbastecimento, usuarioIdenty);
        }

        /// <summary>
        /// Returns account movements for the period, the caller's company and the chosen
        /// ContaReferencia, projected by ContaMovimentacaoProjection.
        /// </summary>
        public IEnumerable<ContaMovimentacaoDto> ObterContasMovimentacoes(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialFinanceiroDto;

            var resultado = _movimentoContaRepositoryRead.ObterContasMovimentacoes(pesquisa.DataHoraInicial, pesquisa.DataHoraFinal, usuarioIdentity.IdEmpresa, pesquisa.ContaReferencia);

            return ContaMovimentacaoProjection.ProjectedAsCollectionDto(resultado);
        }

        /// <summary>
        /// Returns one page of payable instalments for the caller's company, filtered by a date
        /// field chosen in the query and by active or inactive status.
        /// </summary>
        public IEnumerable<PagamentoGestaoEmpresarialDto> ObterPagamentos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialFinanceiroDto;

            // Any FiltroAtivoInativo value other than Ativo selects inactive instalments.
            var atividoInativo = pesquisa.FiltroAtivoInativo == FiltroAtivoInativo.Ativo ? new DirectSpecification<ParcelaPagamento>(p => p.Ativo)
                                                                                         : new DirectSpecification<ParcelaPagamento>(p => !p.Ativo);
            // The company id is parsed as an ObjectId when the filter is built. An IdEmpresa that
            // is not a valid 24-hex ObjectId string throws here.
            var empresa = new DirectSpecification<ParcelaPagamento>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)));

            ISpecification<ParcelaPagamento> filtroData;

            // Each case applies an inclusive range to a different field. Other enum values throw
            // NotImplementedException.
            switch (pesquisa.FiltroDataHora)
            {
                case FiltroDataHoraFinanceiro.Inclusao:
                    // Inclusion time comes from the Id itself: a MongoDB ObjectId starts with its
                    // creation time in seconds, so an ObjectId built from a date with zero
                    // machine, process and counter parts serves as a bound. For example,
                    // DataHoraFinal 10:00:00 gives a bound that sorts before any id created at
                    // 10:00:00 with a non-zero remainder.
                    filtroData = new AndSpecification<ParcelaPagamento>(new DirectSpecification<ParcelaPagamento>(p => p.Id >= new ObjectId(pesquisa.DataHoraInicial, 0, 0, 0)),
                                                                         new DirectSpecification<ParcelaPagamento>(p => p.Id <= new ObjectId(pesquisa.DataHoraFinal, 0, 0, 0)));
                    break;
                case FiltroDataHoraFinanceiro.Emissao:
                    filtroData = new AndSpecification<ParcelaPagamento>(new DirectSpecification<ParcelaPagamento>(p => p.Vencimento >= pesquisa.DataHoraInicial),
                                                                         new DirectSpecification<ParcelaPagamento>(p => p.Vencimento <= pesquisa.DataHoraFinal));
                    break;
                case FiltroDataHoraFinanceiro.Vencimento:
                    filtroData = new AndSpecification<ParcelaPagamento>(new DirectSpecification<ParcelaPagamento>(p => p.DataEmissao >= pesquisa.DataHoraInicial),
                                                                         new DirectSpecification<ParcelaPagamento>(p => p.DataEmissao <= pesquisa.DataHoraFinal));
                    break;
                case FiltroDataHoraFinanceiro.Quitacao:
                    // Filters on the quitação date, so instalments with no DataQuitacao cannot
                    // fall inside any range given here.
                    filtroData = new AndSpecification<ParcelaPagamento>(new DirectSpecification<ParcelaPagamento>(p => p.DataQuitacao >= pesquisa.DataHoraInicial),
                                                                         new DirectSpecification<ParcelaPagamento>(p => p.DataQuitacao <= pesquisa.DataHoraFinal));
                    break;
                default:
                    throw new NotImplementedException();
            }

            // Combined as company AND date range AND active/inactive status.
            ISpecification<ParcelaPagamento> specification = new AndSpecification<ParcelaPagamento>(new AndSpecification<ParcelaPagamento>(empresa, filtroData), atividoInativo);

            // The call blocks on the paged result and keeps only the page's Lista.
            var resultado = _parcelaPagamentoRepositoryRead.Find(specification, pagina: pesquisa.Pagina, registrosPorPagina: (int)pesquisa.RegistrosPorPagina).Result.Lista;

            return PagamentoProjection.ProjectedAsGestaoEmpresarialCollectionDto(resultado);
        }

        /// <summary>
        /// Receivable counterpart of ObterPagamentos with the same filters and paging. Each result
        /// is then passed through PreencherDadosBoleto to add anticipation data.
        /// </summary>
        public IEnumerable<RecebimentoGestaoEmpresarialDto> ObterRecebimentos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialFinanceiroDto;

            var atividoInativo = pesquisa.FiltroAtivoInativo == FiltroAtivoInativo.Ativo ? new DirectSpecification<ParcelaRecebimento>(p => p.Ativo)
                                                                                         : new DirectSpecification<ParcelaRecebimento>(p => !p.Ativo);
            // Same ObjectId parsing of the company id as for payments, with the same failure on a
            // malformed id.
            var empresa = new DirectSpecification<ParcelaRecebimento>(x => x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)));

            ISpecification<ParcelaRecebimento> filtroData;

            switch (pesquisa.FiltroDataHora)
            {
                case FiltroDataHoraFinanceiro.Inclusao:
                    // Same ObjectId-timestamp bounds as in ObterPagamentos, applied to receivable
                    // instalment ids.
                    filtroData = new AndSpecification<ParcelaRecebimento>(new DirectSpecification<ParcelaRecebimento>(p => p.Id >= new ObjectId(pesquisa.DataHoraInicial, 0, 0, 0)),
                                                                         new DirectSpecification<ParcelaRecebimento>(p => p.Id <= new ObjectId(pesquisa.DataHoraFinal, 0, 0, 0)));
                    break;
                case FiltroDataHoraFinanceiro.Emissao:
                    filtroData = new AndSpecification<ParcelaRecebimento>(new DirectSpecification<ParcelaRecebimento>(p => p.Vencimento >= pesquisa.DataHoraInicial),
                                                                         new DirectSpecification<ParcelaRecebimento>(p => p.Vencimento <= pesquisa.DataHoraFinal));
                    break;
                case FiltroDataHoraFinanceiro.Vencimento:
                    filtroData = new AndSpecification<ParcelaRecebimento>(new DirectSpecification<ParcelaRecebimento>(p => p.DataEmissao >= pesquisa.DataHoraInicial),
                                                                         new DirectSpecification<ParcelaRecebimento>(p => p.DataEmissao <= pesquisa.DataHoraFinal));
                    break;
                case FiltroDataHoraFinanceiro.Quitacao:
                    filtroData = new AndSpecification<ParcelaRecebimento>(new DirectSpecification<ParcelaRecebimento>(p => p.DataQuitacao >= pesquisa.DataHoraInicial),
                                                                         new DirectSpecification<ParcelaRecebimento>(p => p.DataQuitacao <= pesquisa.DataHoraFinal));
                    break;
                default:
                    throw new NotImplementedException();
            }

            ISpecification<ParcelaRecebimento> specification = new AndSpecification<ParcelaRecebimento>(new AndSpecification<ParcelaRecebimento>(empresa, filtroData), atividoInativo);

            var resultado = _parcelaRecebimentoRepositoryRead.Find(specification, pagina: pesquisa.Pagina, registrosPorPagina: (int)pesquisa.RegistrosPorPagina).Result.Lista;

            // The projection is materialised into a list before boleto enrichment, so the DTOs
            // being changed are the same objects that are returned.
            return PreencherDadosBoleto(RecebimentoProjection.ProjectedAsGestaoEmpresarialCollectionDto(resultado).ToListEmptyWhenNull());
        }

        /// <summary>
        /// Copies Antecipado and DataAntecipacao from the boleto linked to each receivable
        /// instalment. Keeps every input DTO and its order.
        /// </summary>
        private IEnumerable<RecebimentoGestaoEmpresarialDto> PreencherDadosBoleto(IEnumerable<RecebimentoGestaoEmpresarialDto> resultado)
        {
            // Parses each DTO id to a reference. The sequence is lazy and is evaluated inside the
            // query below.
            var idsParcelas = resultado.Select(x => x.Id.TryParseReferencia());

            // All boletos for the page are read with one query on ParcelaReceberReferencia,
            // instead of one query per instalment.
            List<Boleto> boletos = _boletoRepositoryRead
                                   .GetByFields(x => idsParcelas.Contains(x.ParcelaReceberReferencia)).ToListEmptyWhenNull();

            var retorno = new List<RecebimentoGestaoEmpresarialDto>();

            foreach (var recebimentoDto in resultado)
            {
                // If several boletos point to the same instalment, only the first returned is
                // used.
                Boleto boleto = boletos.FirstOrDefault(x => x.ParcelaReceberReferencia.Equals(recebimentoDto.Id.TryParseReferencia()));

                // Instalments without a boleto are kept unchanged, so Antecipado and
                // DataAntecipacao stay as the projection set them.
                if (boleto.IsNull())
                {
                    retorno.Add(recebimentoDto);
                    continue;
                }

                recebimentoDto.Antecipado = boleto.Antecipado;
                recebimentoDto.DataAntecipacao = boleto.DataAntecipacao;

                retorno.Add(recebimentoDto);
            }

            return retorno;
        }

        /// <summary>
        /// Runs the receivable and payable queries with the same query DTO and joins them,
        /// receivables first. Each query is paged on its own, so one call can return up to twice
        /// RegistrosPorPagina entries.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> ObterPagamentosRecebimentos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisaRecebimentos = ObterRecebimentos(pesquisaDto, usuarioIdentity);
            var pesquisaPagamentos = ObterPagamentos(pesquisaDto, usuarioIdentity);

            var result = new List<PagamentoRecebimentoGestaoEmpresarialDto>();
            // OfType keeps only the elements that are PagamentoRecebimentoGestaoEmpresarialDto
            // instances. Elements of any other runtime type are dropped without an error.
            result.AddRange(pesquisaRecebimentos.OfType<PagamentoRecebimentoGestaoEmpresarialDto>().ToListEmptyWhenNull());
            result.AddRange(pesquisaPagamentos.OfType<PagamentoRecebimentoGestaoEmpresarialDto>().ToListEmptyWhenNull());

            return result;
        }

        /// <summary>
        /// Passes the product/service type and a true/false active flag, derived from
        /// FiltroAtivoInativo, to the repository's summary query.
        /// </summary>
        public IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialProdutoServicoDto;

            return _produtoServicoEmpresaRepositoryRead.ObterProdutosServicosResumo(pesquisa.TipoProdutoServico, pesquisa.FiltroAtivoInativo == FiltroAtivoInativo.Ativo, usuarioIdentity);
        }

        /// <summary>
        /// Returns flat summaries of registered people. Filtered only by active status and
        /// registration role, unpaged, and then completed with the overdue receivable total.
        /// </summary>
        public IEnumerable<PessoaResumoDto> ObterPessoas(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialPessoaDto;

            // Active/inactive status is ANDed with the role filter. For an unlisted role that
            // filter matches everyone.
            ISpecification<Pessoa> specification = new AndSpecification<Pessoa>(
                                                                                 pesquisa.FiltroAtivoInativo == FiltroAtivoInativo.Ativo ? new DirectSpecification<Pessoa>(p => p.Ativo) :
                                                                                                                                           new DirectSpecification<Pessoa>(p => !p.Ativo),
                                                                                 ObterTipoPessoaCadastroSpecification(pesquisa.TipoPessoa));

            // The 'let' clauses resolve the subtype-specific views once per person: juridical,
            // emitente, physical and nationally addressed addresses. Each is null when the subtype
            // does not apply, which makes the related fields null through '?.'.
            var resultado = from pessoa in _pessoaRepositoryRead.Find(specification)
                            let juridica = pessoa is Juridica ? pessoa.To<Juridica>() : null
                            let emitente = pessoa is Juridica ? pessoa.To<Emitente>() : null
                            let fisica = pessoa is Fisica ? pessoa.To<Fisica>() : null
                            let enderecoPrincipal = pessoa.Carteira?.EnderecoPrincipal
                            let enderecoPrincipalNacional = enderecoPrincipal is EnderecoNacional ? enderecoPrincipal.To<EnderecoNacional>() : null
                            let enderecoCobranca = pessoa.Carteira?.EnderecoCobranca
                            let enderecoCobrancaNacional = enderecoCobranca is EnderecoNacional ? enderecoCobranca.To<EnderecoNacional>() : null
                            let enderecoEntrega = pessoa.Carteira?.EnderecoEntrega
                            let enderecoEntregaNacional = enderecoEntrega is EnderecoNacional ? enderecoEntrega.To<EnderecoNacional>() : null
                            select new PessoaResumoDto
                            {
                                // Dates default to DateTime.MinValue, credit limit to 0,
                                // segmentation description to an empty string and operation
                                // indicator to "Não definido". Everything else missing stays null.
                                DataInclusao = pessoa.DataInclusao,
                                Nome = pessoa.Nome,
                                NomeFantasia = juridica?.NomeFantasia,
                                EnderecoPrincipalLogradouro = enderecoPrincipal?.Logradouro,
                                EnderecoPrincipalNumero = enderecoPrincipal?.Numero,
                                EnderecoPrincipalComplemento = enderecoPrincipal?.Complemento,
                                EnderecoPrincipalBairro = enderecoPrincipal?.Bairro,
                                EnderecoPrincipalCep = enderecoPrincipalNacional?.Cep,
                                EnderecoPrincipalMunicipio = enderecoPrincipalNacional?.Municipio?.Nome,
                                EnderecoPrincipalUf = enderecoPrincipalNacional?.Municipio?.Uf?.Sigla,
                                EnderecoCobrancaLogradouro = enderecoCobranca?.Logradouro,
                                EnderecoCobrancaNumero = enderecoCobranca?.Numero,
                                EnderecoCobrancaComplemento = enderecoCobranca?.Complemento,
                                EnderecoCobrancaBairro = enderecoCobranca?.Bairro,
                                EnderecoCobrancaCep = enderecoCobrancaNacional?.Cep,
                                EnderecoCobrancaMunicipio = enderecoCobrancaNacional?.Municipio?.Nome,
                                EnderecoCobrancaUf = enderecoCobrancaNacional?.Municipio?.Uf?.Sigla,
                                EnderecoEntregaLogradouro = enderecoEntrega?.Logradouro,
                                EnderecoEntregaNumero = enderecoEntrega?.Numero,
                                EnderecoEntregaComplemento = enderecoEntrega?.Complemento,
                                EnderecoEntregaBairro = enderecoEntrega?.Bairro,
                                EnderecoEntregaCep = enderecoEntregaNacional?.Cep,
                                EnderecoEntregaMunicipio = enderecoEntregaNacional?.Municipio?.Nome,
                                EnderecoEntregaUf = enderecoEntregaNacional?.Municipio?.Uf?.Sigla,
                                TelefonePrincipal = pessoa.Carteira?.TelefonePrincipal?.Numero,
                                TelefoneWhatsApp = pessoa.Carteira?.TelefoneWhatsApp?.Numero,
                                TelefoneComercial = pessoa.Carteira?.TelefoneComercial?.Numero,
                                TelefoneFax = pessoa.Carteira?.TelefoneFax?.Numero,
                                TelefoneResidencial = pessoa.Carteira?.TelefoneResidencial?.Numero,
                                EmailPrincipal = pessoa.Carteira?.EmailPrincipal?.Endereco,
                                EmailCobranca = pessoa.Carteira?.EmailCobranca?.Endereco,
                                EmailComercial = pessoa.Carteira?.EmailComercial?.Endereco,
                                EmailOrcamento = pessoa.Carteira?.EmailOrcamento?.Endereco,
                                Cnpj = juridica?.Cnpj,
                                Cpf = pessoa?.Cpf,
                                Ie = pessoa.Carteira?.Ie?.Numero,
                                Rg = fisica?.Rg?.Numero,
                                Cnae = emitente?.CNAE,
                                Apelido = fisica?.Apelido,
                                NomePai = fisica?.NomePai,
                                NomeMae = fisica?.NomeMae,
                                Profissao = fisica?.Profissao?.Descricao,
                                DataUltimaVenda = pessoa.Cliente?.DataUltimaVenda ?? DateTime.MinValue,
                                Observacao = pessoa.Observacao,
                                LimiteCredito = pessoa?.Cliente?.LimiteCredito ?? 0,
                                Vendedor = pessoa?.Cliente?.ObterVendedor()?.Nome,
                                DataNascimento = fisica?.DataNascimento ?? DateTime.MinValue,
                                Id = pessoa.Id.ToStringEmptyWhenDefault(),
                                DescricaoTipoSegmentacao = pessoa.Segmentacao?.Tipo?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                                DataSegmentacao = pessoa.Segmentacao?.Data ?? DateTime.MinValue,
                                IndicadorOperacao = pessoa.IndicadorOperacao?.Descricao ?? "Não definido",
                                Classificacao = pessoa.Classificacao?.Descricao
                            };

            // The query is materialised before the overdue amounts are added, so the lazy
            // projection is not run again.
            return PreencherValorAtraso(resultado.ToListEmptyWhenNull());
        }

        /// <summary>
        /// Returns one page of electronic transport documents for the caller's company by emission
        /// date. Placeholder party DTOs are replaced with empty PessoaDto instances.
        /// </summary>
        public IEnumerable<ConhecimentoTransporteEletronicoDto> ObterConhecimentosTransporteEletronico(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisa = pesquisaDto.Informacao as PesquisaGestaoEmpresarialConhecimentoTransporteEletronicoDto;

            // Blocks on the paged read and takes its Lista before projecting.
            var resultado = _conhecimentoTransporteEletronicoRepositoryRead.Find(ObterSpecificationConhecimentoTransporteEletronico(pesquisa, usuarioIdentity), pagina: pesquisa.Pagina, registrosPorPagina: (int)pesquisa.RegistrosPorPagina).Result.Lista;
            var dto = ConhecimentoTransporteEletronicoProjection.ProjectedAsCollectionDto(resultado);

            var resultadoRetorno = new List<ConhecimentoTransporteEletronicoDto>();

            // Each document is processed on its own worker, so the returned list is in completion
            // order, not page order.
            Parallel.ForEach(dto, x =>
            {
                // Each of the six parties is checked by exact placeholder type, and replaced so
                // the caller always gets a concrete PessoaDto.
                if (x.Destinatario.IsExactlyObject<PessoaDtoNull>())
                    x.Destinatario = new PessoaDto();

                if (x.Remetente.IsExactlyObject<PessoaDtoNull>())
                    x.Remetente = new PessoaDto();

                if (x.Expedidor.IsExactlyObject<PessoaDtoNull>())
                    x.Expedidor = new PessoaDto();

                if (x.Recebedor.IsExactlyObject<PessoaDtoNull>())
                    x.Recebedor = new PessoaDto();

                if (x.Tomador.IsExactlyObject<PessoaDtoNull>())
                    x.Tomador = new PessoaDto();

                if (x.Empresa.IsExactlyObject<PessoaDtoNull>())
                    x.Empresa = new PessoaDto();

                // Locks the shared list because List<T> does not support concurrent Add.
                lock (resultadoRetorno)
                    resultadoRetorno.Add(x);
            });

            return resultadoRetorno;
        }

        /// <summary>
        /// Company filter AND an inclusive emission range. Unlike movements, there is no choice of
        /// which date to filter on.
        /// </summary>
        private ISpecification<ConhecimentoTransporteEletronico> ObterSpecificationConhecimentoTransporteEletronico(PesquisaGestaoEmpresarialConhecimentoTransporteEletronicoDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var specificationEmpresa = EntityBaseEmpresaSpecification<ConhecimentoTransporteEletronico>.PorEmpresa(usuarioIdentity.IdEmpresa);

            var specificationDate = new AndSpecification<ConhecimentoTransporteEletronico>(
                                                   new DirectSpecification<ConhecimentoTransporteEletronico>(m => m.DataHoraEmissao >= pesquisa.DataHoraInicial),
                                                   new DirectSpecification<ConhecimentoTransporteEletronico>(m => m.DataHoraEmissao <= pesquisa.DataHoraFinal));

            var specification = new AndSpecification<ConhecimentoTransporteEletronico>(
                                               specificationEmpresa,
                                               specificationDate);

            return specification;
        }

        /// <summary>
        /// Método para preenchimento do campo valor atraso.
        /// </summary>
        private IEnumerable<PessoaResumoDto> PreencherValorAtraso(IReadOnlyCollection<PessoaResumoDto> pessoas)
        {
            // Loads every active pending receivable instalment with one query. Each person's share
            // is then picked in memory.
            var parcelasRecebimento = _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendente(EntitySpecification<ParcelaRecebimento>.Ativo())).ToListEmptyWhenNull();

            // Sets ValorAtraso on the DTOs in place. The same collection that came in is returned.
            foreach (var pessoa in pessoas)
            {
                // Instalments are matched to the person by parsing the DTO's string Id back to a
                // reference.
                var resultPreenchido = parcelasRecebimento
                    .Where(x => x.PessoaReferencia.Equals(pessoa.Id.TryParseReferencia()))
                    .ToListEmptyWhenNull();

                // Sums ValorTotal of only the instalments flagged Atrasada. For example, overdue
                // 100 and 50 plus a not-yet-due 30 give 150, and a person with no overdue
                // instalments gets 0.
                pessoa.ValorAtraso = resultPreenchido.Where(a => a.Atrasada)
                                             .Sum(x => x.ValorTotal);
            }

            return pessoas;
        }

        #region Métodos privados
        /// <summary>
        /// Maps the chosen role to a filter. Most roles test that the matching role object is
        /// present, and Empresa tests that the person is an Emitente.
        /// </summary>
        private ISpecification<Pessoa> ObterTipoPessoaCadastroSpecification(TipoPessoaCadastro tipo)
        {
            switch (tipo)
            {
                case TipoPessoaCadastro.Cliente:
                    return new DirectSpecification<Pessoa>(p => p.Cliente != null);
                case TipoPessoaCadastro.Fornecedor:
                    return new DirectSpecification<Pessoa>(p => p.Fornecedor != null);
                case TipoPessoaCadastro.Transportadora:
                    return new DirectSpecification<Pessoa>(p => p.Transportadora != null);
                case TipoPessoaCadastro.Entregador:
                    // Roles held only by physical persons cast to Fisica, and Convenio, Seguradora
                    // and AdministradoraCartao cast to Juridica. How the cast is evaluated for a
                    // person of the other subtype depends on the repository that runs the
                    // expression.
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).Entregador != null);
                case TipoPessoaCadastro.Frentista:
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).Frentista != null);
                case TipoPessoaCadastro.Tecnico:
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).Tecnico != null);
                case TipoPessoaCadastro.Vendedor:
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).Vendedor != null);
                case TipoPessoaCadastro.Contabilista:
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).Contabilista != null);
                case TipoPessoaCadastro.Prescritor:
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).Prescritor != null);
                case TipoPessoaCadastro.Paciente:
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).Paciente != null);
                case TipoPessoaCadastro.Farmaceutico:
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).Farmaceutico != null);
                case TipoPessoaCadastro.Convenio:
                    return new DirectSpecification<Pessoa>(p => ((Juridica)p).Convenio != null);
                case TipoPessoaCadastro.Seguradora:
                    return new DirectSpecification<Pessoa>(p => ((Juridica)p).Seguradora != null);
                case TipoPessoaCadastro.Empresa:
                    return new DirectSpecification<Pessoa>(p => p is Emitente);
                case TipoPessoaCadastro.Funcionario:
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).ColaboradorIndustria != null);
                case TipoPessoaCadastro.AdministradoraCartao:
                    return new DirectSpecification<Pessoa>(p => ((Juridica)p).AdministradoraCartao != null);
                default:
                    // Any other TipoPessoaCadastro gives an always-true filter, so no role
                    // restriction is applied.
                    return new DirectSpecification<Pessoa>(p => true);
            }
        }
        #endregion
    }
}
