/*
 * Manages receivable installments (ParcelaRecebimento). It creates, updates, settles, reverses,
 * renegotiates, activates and deactivates them through separate read and write repositories. Along
 * the way it keeps linked boletos, commissions and Farmácia Popular and PBM records in step.
 * Settlement morphs the request DTO into a quitação object and executes it, with ObterProximaOrdem
 * passed in to supply order numbers per person and document; it then persists the settled
 * installments and any pending remainder. Card and digital wallet settlements first simulate the
 * quitação to derive follow-up installments from the rate's schedule. Searches build
 * specifications and a sort expression into paged results enriched with boleto anticipation data,
 * and attachments are kept as files beside the executable, named by installment id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Configuracoes.Financeiro;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Pessoas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tefs;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Model.PagamentosRecebimentos.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Model.PagamentosRecebimentos.EspeciesPagamento.EspeciesRecebimento;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    /// <summary>
    /// Application service behind the receivable screens; it also serves advanced search and lookup
    /// by reference, through the interfaces it implements.
    /// </summary>
    public class RecebimentoAppService : IRecebimentoAppService, IPesquisaAvancadaAppService, IReferenciaAppService<RecebimentoDto>, IReferenciaAtualizarAppService<RecebimentoDto>
    {
        #region Propriedades

        private readonly IContaRepositoryRead _contaRepositoryRead;
        /// <summary>
        /// Writes go through this repository while reads use the one below, so code that changes an
        /// installment and then reads it back must call both.
        /// </summary>
        private readonly IRepositoryWrite<ParcelaRecebimento> _parcelaRecebimentoRepositoryWrite;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;
        private readonly IRepositoryWrite<Comissao> _comissaoRepositoryWrite;
        private readonly IRepositoryRead<Comissao> _comissaoRepositoryRead;
        /// <summary>
        /// Plans of account come back as trees; PreencherDto flattens them with Obter.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryTreeRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryTreeRead;
        /// <summary>
        /// Only ObterQuitacaoDto uses this clock, to prefill the settlement date and time.
        /// </summary>
        private readonly IRelogioService _relogioService;
        private readonly IRepositoryRead<FarmaciaPopular> _farmaciaPopularRepositoryRead;
        private readonly IRepositoryWrite<FarmaciaPopular> _farmaciaPopularRepositoryWrite;
        private readonly IRepositoryRead<TransacaoPbm> _transacaoPbmRepositoryRead;
        private readonly IRepositoryWrite<TransacaoPbm> _transacaoPbmRepositoryWrite;
        /// <summary>
        /// Used to load the person in PreencherDto and to resolve every person of a segmentation in
        /// ObterHistoricosParcelaTipoSegmentacaoPorPeriodo.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Boletos are looked up by ParcelaReceberReferencia, which is the id of the receivable
        /// installment they belong to.
        /// </summary>
        private readonly IBoletoRepositoryRead _boletoRepositoryRead;
        private readonly IRepositoryWrite<Boleto> _boletoRepositoryWrite;

        #endregion

        #region Caminhos página Imagens e Arquivos do Recebimento

        /// <summary>
        /// Resolved from the main module of the running process, so attachment folders follow the
        /// host executable's location rather than the current working directory.
        /// </summary>
        private string PastaExecutavel
        {
            get { return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName); }
        }

        private string PastaImagens
        {
            // Images go under Anexos/Recebimento/Imagens, and each file is named "{installment
            // id}-{n}.png".
            get { return Path.Combine(PastaExecutavel, "Anexos", "Recebimento", "Imagens"); }
        }

        private string PastaArquivos
        {
            // Other attachments go under Anexos/Recebimento/Arquivos, and each file is named
            // "{installment id}-{original name}".
            get { return Path.Combine(PastaExecutavel, "Anexos", "Recebimento", "Arquivos"); }
        }
        #endregion

        /// <summary>
        /// Only stores the injected dependencies and does no checks or I/O.
        /// </summary>
        public RecebimentoAppService(IContaRepositoryRead contaRepositoryRead, IRepositoryWrite<ParcelaRecebimento> parcelaRecebimentoRepositoryWrite, IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IRepositoryRead<Emitente> emitenteRepositoryRead, IRepositoryWrite<Comissao> comissaoRepositoryWrite, IRepositoryRead<Comissao> comissaoRepositoryRead, IRepositoryTreeRead<PlanoConta> planoContaRepositoryTreeRead, IRepositoryTreeRead<CentroCusto> centroCustoRepositoryTreeRead, IRelogioService relogioService, IRepositoryRead<FarmaciaPopular> farmaciaPopularRepositoryRead, IRepositoryWrite<FarmaciaPopular> farmaciaPopularRepositoryWrite, IRepositoryRead<TransacaoPbm> transacaoPbmRepositoryRead, IRepositoryWrite<TransacaoPbm> transacaoPbmRepositoryWrite,IPessoaRepositoryRead pessoaRepositoryRead,IBoletoRepositoryRead boletoRepositoryRead,IRepositoryWrite<Boleto> boletoRepositoryWrite)
        {
            _contaRepositoryRead = contaRepositoryRead;
            _parcelaRecebimentoRepositoryWrite = parcelaRecebimentoRepositoryWrite;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _emitenteRepositoryRead = emitenteRepositoryRead;
            _comissaoRepositoryWrite = comissaoRepositoryWrite;
            _comissaoRepositoryRead = comissaoRepositoryRead;
            _planoContaRepositoryTreeRead = planoContaRepositoryTreeRead;
            _centroCustoRepositoryTreeRead = centroCustoRepositoryTreeRead;
            _relogioService = relogioService;
            _farmaciaPopularRepositoryRead = farmaciaPopularRepositoryRead;
            _farmaciaPopularRepositoryWrite = farmaciaPopularRepositoryWrite;
            _transacaoPbmRepositoryRead = transacaoPbmRepositoryRead;
            _transacaoPbmRepositoryWrite = transacaoPbmRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _boletoRepositoryRead = boletoRepositoryRead;
            _boletoRepositoryWrite = boletoRepositoryWrite;
        }

        public async Task<RecebimentoDto> Adicionar(RecebimentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, nameof(dto));
            // Only a new (transient) DTO may be added; a DTO that already has an id must go
            // through Atualizar.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, nameof(dto)));

            // The order number is fixed before morphing so that the generated installments carry
            // it. Pessoa.Id must be a valid ObjectId string, because the ObjectId constructor
            // throws on any other format.
            dto.Ordem = ObterProximaOrdem(new MongoDB.Bson.ObjectId(dto.Pessoa.Id), dto.Documento);

            // The emitter comes from the user's company, and the financial configuration is read
            // on each call.
            var recebimento = RecebimentoProjection.MorfarRecebimento(dto, ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario, _configuracaoRepositoryRead.Get(usuarioIdentity).Financeiro);
            // Installments are effected in memory before they are saved, so the persisted
            // documents already hold the effected state.
            recebimento.EfetivarParcelas(usuarioIdentity.NomeUsuario);
            
            var parcelas = recebimento.Parcelas.OfType<ParcelaRecebimento>();
            // Every generated installment is added in one call; only ParcelaRecebimento instances
            // are kept by OfType.
            _parcelaRecebimentoRepositoryWrite.Add(parcelas);

            // Marks the Farmácia Popular and PBM records referenced by the DTO as having produced
            // installments. This runs only after the installments have been added.
            await SetarParcelasGeradasFarmaciaPopular(dto);
            await SetarParcelasGeradasTransacaoPbm(dto);

            // Reloads only the first generated installment. Its id names the attachments and its
            // projection is the return value, so this assumes at least one installment was
            // generated.
            var resultado = _parcelaRecebimentoRepositoryRead.GetOneBy(x => x.Id, parcelas.FirstOrDefault().Id);

            // Attachments of a multi-installment receivable are all stored under the first
            // installment's id.
            SalvarAnexos(dto, resultado.Id.ToStringEmptyWhenDefault());

            // The projection runs on a thread-pool task, and its result is awaited.
            return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(resultado));
        }

        /// <summary>
        /// Returns before querying when the DTO lists no Farmácia Popular references. Otherwise it
        /// loads those records by parsed id and saves them back with the generated flag set. The
        /// Select is deferred, so SetarParcelaGerada is applied while UpdateAsync enumerates the
        /// sequence.
        /// </summary>
        private async Task SetarParcelasGeradasFarmaciaPopular(RecebimentoDto dto)
        {
            if (!dto.FarmaciaPopularReferencias.Any())
            {
                return;
            }

            var farmaciaPopulares = _farmaciaPopularRepositoryRead.GetIn(x => x.Id, dto.FarmaciaPopularReferencias.Select(x => x.TryParseReferencia())).Select(z => z.SetarParcelaGerada());

            await _farmaciaPopularRepositoryWrite.UpdateAsync(farmaciaPopulares);
        }

        /// <summary>
        /// Same flow as the Farmácia Popular version, applied to the PBM transactions referenced by
        /// the DTO.
        /// </summary>
        private async Task SetarParcelasGeradasTransacaoPbm(RecebimentoDto dto)
        {
            if (!dto.TransacaoPbmReferencias.Any())
            {
                return;
            }

            var transacoesPbm = _transacaoPbmRepositoryRead.GetIn(x => x.Id, dto.TransacaoPbmReferencias.Select(x => x.TryParseReferencia())).Select(z => z.SetarParcelaGerada());

            await _transacaoPbmRepositoryWrite.UpdateAsync(transacoesPbm);
        }

        public async Task<RecebimentoDto> Atualizar(RecebimentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, nameof(dto));
            // Only persisted DTOs can be updated; a transient one must go through Adicionar.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, nameof(dto)));

            // The stored installment is loaded before morphing, because both the boleto comparison
            // and PreservarHistorico need its pre-edit state.
            var parcelaPersistida = _parcelaRecebimentoRepositoryRead.GetOneBy(x => x.Id, dto.Id.TryParseReferencia());

            // The "as" cast yields null for non-boleto installments, and
            // DescartarBoletoPorTrocaDeConta then returns an empty string. This call can clear the
            // DTO's boleto fields, so it must run before Morfar.
            var idDePagarSubstituido = DescartarBoletoPorTrocaDeConta(dto, parcelaPersistida as ParcelaRecebimentoBoleto);

            // Builds a fresh domain installment from the DTO rather than mutating the loaded one.
            var parcela = RecebimentoProjection.Morfar(dto, ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario, _configuracaoRepositoryRead.Get(usuarioIdentity).Financeiro);
            // Copies the stored history onto the rebuilt installment so edits do not lose earlier
            // entries.
            parcela.PreservarHistorico(parcelaPersistida);

            // For boleto installments the DTO's active flag is cascaded to the linked boletos. For
            // example, Ativo false calls ProcessarInativacaoAtivacaoBoletos with inativar true,
            // which deactivates the boletos and inactivates and saves the installment.
            if (parcela.EspeciePagamento.EspecieRecebimento.Codigo.Equals((int)EspecieRecebimentoEnumerador.Boleto))
            {
                ProcessarInativacaoAtivacaoBoletos(!parcela.Ativo, new List<ParcelaRecebimento>() { parcela });
            }

            parcela.Efetivar(usuarioIdentity.NomeUsuario);
            // This update runs after Efetivar, so the saved document carries the effected state
            // even if the boleto branch above already saved it once.
            _parcelaRecebimentoRepositoryWrite.Update(parcela);

            // Runs only when the rebuilt installment is a ParcelaRecebimentoBoleto. It receives
            // the old IdDePagar, or an empty string when no account swap was detected.
            parcela.ToDo<ParcelaRecebimentoBoleto>(parcelaBoleto => parcelaBoleto.SolicitarBaixaDePagarPorTrocaDeConta(idDePagarSubstituido));

            SalvarAnexos(dto, parcela.Id.ToStringEmptyWhenDefault());

            return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcela));
        }

        /// <summary>
        /// Returns an empty string unless three conditions all hold: the stored installment is a
        /// boleto, the DTO points to a different account, and either the old installment or the new
        /// account emits through DePagar. When they hold, the DTO's nosso número and DePagar id are
        /// cleared so that Morfar builds an unissued boleto, and the old IdDePagar is returned. For
        /// example, a boleto moved from account A (EmitirPorDePagar true) to account B returns A's
        /// IdDePagar.
        /// </summary>
        private static string DescartarBoletoPorTrocaDeConta(RecebimentoDto dto, ParcelaRecebimentoBoleto parcelaPersistida)
        {
            if ( parcelaPersistida.IsNull())
            {
                return string.Empty;
            }
            if ( parcelaPersistida.ContaReferencia.Equals(dto.Conta.Id.TryParseReferencia()))
            {
                return string.Empty;
            }
            if (!parcelaPersistida.EmitirPorDePagar && !dto.ContaEmiteBoletoPorDePagar)
            {
                return string.Empty;
            }

            dto.NossoNumero = string.Empty;
            dto.NossoNumeroFormatado = string.Empty;
            dto.IdDePagar = string.Empty;

            return parcelaPersistida.IdDePagar.ToStringEmptyWhenNull();
        }

        /// <summary>
        /// Each DTO id is parsed with ObjectId.Parse, which throws on malformed ids. The
        /// installments are then loaded in one query and toggled together.
        /// </summary>
        public void InativarAtivarParcelas(IEnumerable<RecebimentoDto> parcelasInativar, bool inativar, IUsuarioIdentity usuarioIdentity)
        {
            var recebimentos =  _parcelaRecebimentoRepositoryRead.GetIn(x=>x.Id, parcelasInativar.Select(x=> ObjectId.Parse(x.Id)));

            ProcessarInativacaoAtivacaoBoletos(inativar, recebimentos);
        }

        /// <summary>
        /// For each installment of boleto species, every boleto linked to it is switched to the
        /// same state and saved before the installment itself is toggled. Installments of other
        /// species only have their own flag changed. Each installment is saved separately at the
        /// end of its iteration.
        /// </summary>
        private void ProcessarInativacaoAtivacaoBoletos(bool inativar, IEnumerable<ParcelaRecebimento> recebimentos)
        {
            foreach (var parcelaRecebimento in recebimentos)
            {
                if (inativar)
                {
                    if (parcelaRecebimento.EspeciePagamento.EspecieRecebimento.Codigo.Equals((int)EspecieRecebimentoEnumerador.Boleto))
                    {
                        var boletos = _boletoRepositoryRead.GetByFields(x => x.ParcelaReceberReferencia.Equals(parcelaRecebimento.Id));
                        foreach (var boleto in boletos)
                        {
                            boleto.Desativar();
                        }
                        _boletoRepositoryWrite.Update(boletos);
                    }
                    parcelaRecebimento.Inativar();
                }
                else
                {
                    if (parcelaRecebimento.EspeciePagamento.EspecieRecebimento.Codigo.Equals((int)EspecieRecebimentoEnumerador.Boleto))
                    {
                        var boletos = _boletoRepositoryRead.GetByFields(x => x.ParcelaReceberReferencia.Equals(parcelaRecebimento.Id));
                        foreach (var boleto in boletos)
                        {
                            boleto.Ativar();
                        }
                        _boletoRepositoryWrite.Update(boletos);
                    }
                    parcelaRecebimento.Ativar();
                }

                _parcelaRecebimentoRepositoryWrite.Update(parcelaRecebimento);
            }
        }

        /// <summary>
        /// Lists the other installments of the same receivable: same person and document, still
        /// pending, and same emission day with the time ignored. When inativando is true it looks
        /// for active ones, and otherwise for inactive ones. The installment in the DTO is
        /// excluded, so the result holds only the siblings that would change along with it.
        /// </summary>
        public IEnumerable<RecebimentoDto> ObterParcelasParaInativarAtivar(RecebimentoDto recebimentoDto, bool inativando)
        {
            var specification = inativando ? EntitySpecification<ParcelaRecebimento>.Ativo() : EntitySpecification<ParcelaRecebimento>.Inativo();

            return RecebimentoProjection.ProjectedAsCollectionDto(_parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorDataEmissaoSemHora(ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorDocumento(ParcelaRecebimentoSpecifications.PorPessoa(specification, recebimentoDto.Pessoa.Id), recebimentoDto.Documento)), recebimentoDto.DataEmissao.Date)).Where(x => x.Id != recebimentoDto.Id.TryParseReferencia()));
        }

        /// <summary>
        /// Expects Informacao to be a PesquisaPagarReceberDto. Active installments are filtered by
        /// situation code, then narrowed by the due-date option.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa)
        {
            var informacaoPesquisa = pesquisa.Informacao as PesquisaPagarReceberDto;

            ISpecification<ParcelaRecebimento> specification = ParcelaSpecification<ParcelaRecebimento>.AtivoPorSituacao(informacaoPesquisa.Situacao.Codigo);

            specification = ObterSpecficationOpcaoVencimento(informacaoPesquisa, specification);

            return await Pesquisar(specification, informacaoPesquisa.Informacao, informacaoPesquisa.Ordenacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// Mirror of PesquisarAtivos that starts from inactive installments instead.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa)
        {
            var informacaoPesquisa = pesquisa.Informacao as PesquisaPagarReceberDto;

            ISpecification<ParcelaRecebimento> specification = ParcelaSpecification<ParcelaRecebimento>.InativoPorSituacao(informacaoPesquisa.Situacao.Codigo);

            specification = ObterSpecficationOpcaoVencimento(informacaoPesquisa, specification);

            return await Pesquisar(specification, informacaoPesquisa.Informacao, informacaoPesquisa.Ordenacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// The sort field comes from the ordering code and the direction from SortType. Default
        /// page 1 and size 30 apply only when a caller omits them.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<ParcelaRecebimento> specification, string informacao, OrdenacaoDto ordenacao, short pagina = 1, short tamanho = 30)
        {
            var expressionOrder = RetornarOrdenacao(ordenacao);

            var resultado = await _parcelaRecebimentoRepositoryRead.Find(specification, informacao, pagina, tamanho, ordenacao.SortType, expressionOrder);

            // The page metadata comes from the repository result, while the item list is replaced
            // by DTOs carrying boleto data.
            return PaginaProjection.ProjectedAsDto(resultado, PreencherDadosBoleto(resultado));
        }

        /// <summary>
        /// Projects the page, then fetches in one query the boletos of every boleto-type
        /// installment on the page. It copies Antecipado and DataAntecipacao onto the matching DTO.
        /// DTOs with no matching boleto are kept unchanged, and page order is preserved.
        /// </summary>
        private IEnumerable<RecebimentoDto> PreencherDadosBoleto(IPage<ParcelaRecebimento> resultado)
        {
            var recebimentosDto = RecebimentoProjection.ProjectedAsCollectionDto(resultado.Lista);
            var idsParcelas = resultado.Lista.OfType<ParcelaRecebimentoBoleto>().Select(x => x.Id);
            var boletos = _boletoRepositoryRead.GetByFields(x => idsParcelas.Contains(x.ParcelaReceberReferencia));

            var recebimentos = new List<RecebimentoDto>();

            foreach (var recebimentoDto in recebimentosDto)
            {
                // Matches by comparing the boleto's installment reference with the DTO id parsed
                // back into a reference.
                var boleto = boletos.FirstOrDefault(x => x.ParcelaReceberReferencia.Equals(recebimentoDto.Id.TryParseReferencia()));
                
                if (!boleto.IsNotNull())
                {
                    recebimentos.Add(recebimentoDto);
                }
                else
                {
                    recebimentoDto.Antecipado = boleto.Antecipado;
                    recebimentoDto.DataAntecipacao = boleto.DataAntecipacao;
                    recebimentos.Add(recebimentoDto);
                }
            }

            return recebimentos;
        }

        /// <summary>
        /// Codes come in pairs that sort on the same field (1/2 due date, 5/6 settlement date, 7/8
        /// emission date); direction is handled separately through SortType. Any other code,
        /// including 3 and 4, sorts by document.
        /// </summary>
        private static Expression<Func<ParcelaRecebimento, object>> RetornarOrdenacao(OrdenacaoDto ordenacao)
        {
            switch (ordenacao.Codigo)
            {
                case 1:
                case 2:
                    return x => x.Vencimento;
                case 5:
                case 6:
                    return x => x.DataQuitacao;
                case 7:
                case 8:
                    return x => x.DataEmissao;
                default:
                    return x => x.Documento;
            }
        }

        public async Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var informacaoPesquisa = pesquisaDto.Informacao as PesquisaPagamentoRecebimentoDto;

            // Advanced search requires a PesquisaPagamentoRecebimentoDto, so RetornarFiltros
            // always takes its advanced branch here.
            AssertionConcern.AssertArgumentNotNull(informacaoPesquisa, "PesquisaPagamentoRecebimentoDto");

            ISpecification<ParcelaRecebimento> specification;
            string informacao;

            RetornarFiltros(pesquisaDto, out specification, out informacao);

            return await Pesquisar(specification, informacao, informacaoPesquisa.Ordenacao, pesquisaDto.Pagina, pesquisaDto.Tamanho);
        }

        /// <summary>
        /// Totals use the same filter rules as the searches, so a total matches the list it
        /// accompanies.
        /// </summary>
        public async Task<TotalDto> ObterTotais(PesquisaDto pesquisaDto)
        {
            ISpecification<ParcelaRecebimento> specification;
            string informacao;

            RetornarFiltros(pesquisaDto, out specification, out informacao);

            var totais = await _parcelaRecebimentoRepositoryRead.ObterTotais(specification, informacao);

            return TotalParcelasProjection.ProjectedAsDto(totais);
        }

        /// <summary>
        /// Accepts two request shapes. A PesquisaPagamentoRecebimentoDto yields the advanced
        /// specification (situation, date type and range, person, company, account) with empty free
        /// text. Any other shape is read as a BoleanoTextoDto: Boleano true selects active and
        /// false selects inactive installments, and Texto becomes the free-text filter.
        /// </summary>
        private void RetornarFiltros(PesquisaDto pesquisaDto, out ISpecification<ParcelaRecebimento> specification, out string informacao)
        {
            var informacaoPesquisa = pesquisaDto.Informacao as PesquisaPagamentoRecebimentoDto;
            if (!informacaoPesquisa.IsNull())
            {
                var tipoData = TiposFiltroData.ObterPorCodigo(informacaoPesquisa.TipoData.Codigo);

                specification = ParcelaSpecification<ParcelaRecebimento>.Avancado(informacaoPesquisa.Situacao.Codigo, tipoData, informacaoPesquisa.DataHoraInicial, informacaoPesquisa.DataHoraFinal, informacaoPesquisa.PessoaReferencia, informacaoPesquisa.EmpresaReferencia, informacaoPesquisa.ContaReferencia);
                informacao = string.Empty;
                return;
            }

            var informacaoPesquisaTotal = pesquisaDto.Informacao as BoleanoTextoDto;
            specification = informacaoPesquisaTotal.Boleano ? EntitySpecification<ParcelaRecebimento>.Ativo() : EntitySpecification<ParcelaRecebimento>.Inativo();
            informacao = informacaoPesquisaTotal.Texto;
        }

        /// <summary>
        /// The domain Estornar changes the original installment and returns a new one. The original
        /// is updated and the new one added before the commission is carried over to it.
        /// </summary>
        public void Estornar(RecebimentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var parcela = _parcelaRecebimentoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            // The financial configuration is passed so the domain can set up the replacement
            // installment.
            var novaParcela = parcela.Estornar(usuarioIdentity.NomeUsuario, configuracao.Financeiro);

            _parcelaRecebimentoRepositoryWrite.Update(parcela);
            _parcelaRecebimentoRepositoryWrite.Add(novaParcela as ParcelaRecebimento);

            VerificarComissaoParcelaRecebida(parcela, novaParcela);
        }

        /// <summary>
        /// Renegotiation is entirely a domain operation; this method only loads the installment by
        /// id and saves it.
        /// </summary>
        public void Renegociar(RecebimentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var parcela = _parcelaRecebimentoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));
            parcela.Renegociar(usuarioIdentity.NomeUsuario);

            _parcelaRecebimentoRepositoryWrite.Update(parcela);
        }

        /// <summary>
        /// Looks up a commission tied to the reversed installment and does nothing when there is
        /// none. Otherwise it adds a new commission derived for the replacement installment; the
        /// existing commission is not changed here.
        /// </summary>
        private void VerificarComissaoParcelaRecebida(Parcela parcelaEstornada, Parcela novaParcelaEfetivada)
        {
            var comissao = _comissaoRepositoryRead.FindOne(ComissaoSpecification.PorParcelaReferencia(parcelaEstornada.Id));

            if (comissao.IsNull())
            {
                return;
            }

            _comissaoRepositoryWrite.Add(comissao.To<ComissaoParcelaRecebida>().ObterComissaoParcelaEfetivada(novaParcelaEfetivada));
        }

        /// <summary>
        /// Returns an empty DTO filled with the lookup lists the form needs.
        /// </summary>
        public async Task<RecebimentoDto> ObterDto()
        {
            return await PreencherDto(new RecebimentoDto());
        }

        /// <summary>
        /// Rejects null and the RecebimentoDtoNull null object. It fills active accounts, active
        /// plans of account and active cost centers, then loads the person whose id the DTO already
        /// holds.
        /// </summary>
        public async Task<RecebimentoDto> PreencherDto(RecebimentoDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, nameof(RecebimentoDto));
            AssertionConcern.AssertArgumentFalse(dto is RecebimentoDtoNull, string.Format(Messages.exception_Invalido, nameof(RecebimentoDto)));
            var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo());

            var listaPlanosContas = await _planoContaRepositoryTreeRead.FindAsync(EntitySpecification<PlanoConta>.Ativo());
            // The repository filter applies to the fetched items, but Obter expands each one into
            // nodes that carry their own Ativo flag. Filtering again keeps inactive nodes out of
            // the list.
            var planosConta = listaPlanosContas.SelectMany(planoConta => planoConta.Obter()).Where(x => x.Ativo);

            var listaCentrosCusto = await _centroCustoRepositoryTreeRead.FindAsync(EntitySpecification<CentroCusto>.Ativo());
            var centrosCusto = listaCentrosCusto.SelectMany(centroCusto => centroCusto.Obter()).Where(x => x.Ativo);

            dto.Contas = ContaProjection.ProjectedAsCollectionDto(contas);
            dto.PlanosConta = PlanoContaProjection.ProjectedAsCollectionDto(planosConta);
            dto.CentrosCusto = CentroCustoProjection.ProjectedAsCollectionDto(centrosCusto);

            dto.Pessoa = PessoaProjection.ProjectedAsDto(_pessoaRepositoryRead.FindOne(PessoaSpecifications.PorId(dto.Pessoa.Id)));

            return dto;
        }

        /// <summary>
        /// Settles the listed installments. Cards and digital wallets take a longer path: a
        /// simulated settlement yields the follow-up installments, then the settlement is rebuilt
        /// and executed for real. Afterwards the settled installments are saved and reloaded, any
        /// remainder becomes a new pending installment with interest and fine percentages from
        /// configuration, and the debtor balance is added when configured.
        /// </summary>
        public QuitadoDto Quitar(QuitacaoDto quitacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            
            var parcelas = _parcelaRecebimentoRepositoryRead.GetIn(x => x.Id, quitacaoDto.Parcelas.Select(x => MongoDB.Bson.ObjectId.Parse(x.Id)));
            // The false argument is the extrato flag, which QuitarComExtratoBancario passes as
            // true.
            var quitacao = QuitacaoProjection.Morfar(quitacaoDto, parcelas, ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario, false);
            List<ParcelaRecebimento> parcelasQuitadas;

            if (quitacaoDto.EspeciePagamento.Is<EspeciePagamentoCartaoDto>() || quitacaoDto.EspeciePagamento.Is<EspeciePagamentoCarteiraDigitalDto>())
            {
                // The simulation only works out what would be settled, so the card or wallet
                // installments can be derived from its amounts and dates. ObterProximaOrdem is
                // passed so the domain can request order numbers.
                quitacao.SimularQuitacao(ObterProximaOrdem);
                
                var parcelasCartaoECarteiraDigital = GerarParcelasCartaoECarteiraDigital(quitacao.ParcelasQuitacaoSimuladas.OfType<ParcelaRecebimento>().ToListEmptyWhenNull(), quitacaoDto, usuarioIdentity);

                // Clears the quitado history entries from the loaded installments before they are
                // settled for real, so those entries are not carried into the actual execution.
                foreach (var parcelaQuitacao in parcelas)
                {
                    parcelaQuitacao.RemoverHistoricoQuitado();
                } 

                // When follow-up installments were generated, they are saved and the quitação is
                // rebuilt from scratch with the extra flag set to true. It is only then executed.
                // Without follow-ups the existing quitação is executed as is.
                if (parcelasCartaoECarteiraDigital.Any())
                {
                    _parcelaRecebimentoRepositoryWrite.Add(parcelasCartaoECarteiraDigital);
                    quitacao.Reset();
                    quitacao = QuitacaoProjection.Morfar(quitacaoDto, parcelas, ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario, false, true);
                    quitacao.Executar(ObterProximaOrdem);
                }
                else
                {
                    quitacao.Executar(ObterProximaOrdem);
                }

            }
            else
            {
                quitacao.Executar(ObterProximaOrdem);
            }

            parcelasQuitadas = quitacao.ParcelasQuitadas.OfType<ParcelaRecebimento>().ToListEmptyWhenNull();

            _parcelaRecebimentoRepositoryWrite.Update(parcelasQuitadas);

            // Reloads the settled installments so the returned DTOs reflect what was persisted. A
            // new list is used so the pending remainder can be appended.
            var parcelasSalvas = new List<ParcelaRecebimento>(_parcelaRecebimentoRepositoryRead.GetIn(x => x.Id, parcelasQuitadas.Select(y => y.Id)));

            // A partial settlement leaves a ParcelaPendente holding the rest. That installment is
            // added as a new document and included in the response.
            if (quitacao.ParcelaPendente.IsNotNull())
            {
                var parcelaPendenteRecebimento = quitacao.ParcelaPendente as ParcelaRecebimento;

                var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
                if (configuracao.IsNotNull())
                {
                    // The null-conditional chain skips this when the pending installment has no
                    // Juro or Multa object, and the percentages are taken from the current
                    // financial configuration.
                    parcelaPendenteRecebimento.To<ParcelaRecebimento>()?.Juro?.DefinirPercentual(configuracao.Financeiro.PercentualJuro.Valor);
                    parcelaPendenteRecebimento.To<ParcelaRecebimento>()?.Multa?.DefinirPercentual(configuracao.Financeiro.PercentualMulta.Valor);
                }

                _parcelaRecebimentoRepositoryWrite.Add(parcelaPendenteRecebimento);
                parcelasSalvas.Add(parcelaPendenteRecebimento);
            }

            var imprimirSaldo = _configuracaoRepositoryRead.Get(usuarioIdentity).Financeiro.ImprimirSaldoDevedorRecibo.Valor;

            // The balance is computed for the person of the first installment in the request;
            // otherwise it is zero.
            var saldoDevedor = imprimirSaldo ? ObterSaldoDevedor(quitacaoDto.Parcelas.FirstOrDefault().Pessoa.Id) : decimal.Zero;

            return new QuitadoDto()
            {
                Parcelas = RecebimentoProjection.ProjectedAsCollectionDto(parcelasSalvas),
                SaldoDevedor = saldoDevedor
            };
        }

        /// <summary>
        /// Builds the receivable installments owed by the card network or wallet provider for each
        /// settled installment. With a split schedule (neither debit nor credit-at-sight, and
        /// debit-installment or receivable-installment set), the settled value is divided evenly.
        /// Otherwise, when DiasRecebimento is positive, one installment for the full value is
        /// created. Without a rate, nothing is generated.
        /// </summary>
        private IEnumerable<ParcelaRecebimento> GerarParcelasCartaoECarteiraDigital(IEnumerable<ParcelaRecebimento> parcelasQuitadas, QuitacaoDto quitacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var listaParcelas = new List<ParcelaRecebimento>();

            quitacaoDto.EspeciePagamento.To<EspeciePagamentoCartaoDto>().ToDo(especiePagamentoCartaoDto =>
            {
                foreach (var parcela in parcelasQuitadas)
                {
                    // Installments are generated only when the card carries a real rate, meaning
                    // TaxaDto is not the TaxaDtoNull object.
                    if (!especiePagamentoCartaoDto.Cartao.TaxaDto.Is<TaxaDtoNull>())
                    {
                        // The next free order number for the installment's person and document,
                        // fetched once per settled installment.
                        var ordem = ObterProximaOrdem(parcela);

                        if (!especiePagamentoCartaoDto.Cartao.TaxaDto.Debito && !especiePagamentoCartaoDto.Cartao.TaxaDto.CreditoAVista && (especiePagamentoCartaoDto.Cartao.TaxaDto.DebitoParcelado || especiePagamentoCartaoDto.Cartao.TaxaDto.RecebimentoParcelado))
                        {
                            // Rounded to two decimals; a NumeroParcelas of zero would throw
                            // DivideByZeroException for decimal division.
                            var valorParcela = (parcela.ValorQuitacao / especiePagamentoCartaoDto.Cartao.TaxaDto.NumeroParcelas).ArredondarParaDuasCasasDecimais();
                            var vencimento = parcela.DataQuitacao;

                            for (var I = 1; I <= especiePagamentoCartaoDto.Cartao.TaxaDto.NumeroParcelas; I++)
                            {
                                var aux = default(decimal);

                                if (I == 1)
                                {
                                    ordem--;
                                    var restante = valorParcela * especiePagamentoCartaoDto.Cartao.TaxaDto.NumeroParcelas;
                                    aux = parcela.ValorQuitacao - restante;
                                }

                                // Due dates are chained, each computed from the previous one
                                // rather than from the settlement date.
                                vencimento = ObterDataVencimento(vencimento, especiePagamentoCartaoDto.Cartao.TaxaDto);
                                listaParcelas.Add(ObterParcelaCartao(parcela, ordem + I, especiePagamentoCartaoDto.Cartao, vencimento, valorParcela + aux, usuarioIdentity));
                            }
                        }
                        else if (especiePagamentoCartaoDto.Cartao.TaxaDto.DiasRecebimento > 0)
                        {
                            // A single installment for the full value, due DiasRecebimento after
                            // the settlement date and keeping the fetched order number.
                            listaParcelas.Add(ObterParcelaCartao(parcela, ordem, especiePagamentoCartaoDto.Cartao, ObterDataVencimento(parcela.DataQuitacao, especiePagamentoCartaoDto.Cartao.TaxaDto), parcela.ValorQuitacao, usuarioIdentity));
                        }
                    }
                }
            });

            // Same split rules for digital wallets, but the order passed is the loop counter 1..n
            // (1 for the single-installment case) rather than a number fetched from the
            // repository.
            quitacaoDto.EspeciePagamento.To<EspeciePagamentoCarteiraDigitalDto>().ToDo(especiePagamentoCarteiraDigitalDto =>
            {
                foreach (var parcela in parcelasQuitadas)
                {
                    if (especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto.IsNot<TaxaDtoNull>())
                    {
                        if (!especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto.Debito && !especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto.CreditoAVista && (especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto.DebitoParcelado || especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto.RecebimentoParcelado))
                        {
                            var valorParcela = (parcela.ValorQuitacao / especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto.NumeroParcelas).ArredondarParaDuasCasasDecimais();
                            var vencimento = parcela.DataQuitacao;

                            for (var I = 1; I <= especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto.NumeroParcelas; I++)
                            {
                                var aux = default(decimal);

                                if (I == 1)
                                {
                                    var restante = valorParcela * especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto.NumeroParcelas;
                                    aux = parcela.ValorQuitacao - restante;
                                }

                                vencimento = ObterDataVencimento(vencimento, especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto);
                                listaParcelas.Add(ObterParcelaCarteiraDigital(parcela, especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital, I, vencimento, valorParcela + aux, usuarioIdentity));
                            }
                        }
                        else if (especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto.DiasRecebimento > 0)
                        {
                            listaParcelas.Add(ObterParcelaCarteiraDigital(parcela, especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital, 1, ObterDataVencimento(parcela.DataQuitacao, especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital.TaxaDto), parcela.ValorQuitacao, usuarioIdentity));
                        }
                    }
                }
            });

            foreach (var parcela in listaParcelas)
            {
                // Each generated installment is effected with a history text naming the payment
                // species, document and order.
                parcela.Efetivar(usuarioIdentity.NomeUsuario, $"Gerada a partir da quitação em {parcela.EspeciePagamento.Descricao} do Doc.: {parcela.Documento} Ordem: { parcela.Ordem}", false, false, true);

                // Installments flagged AVista are settled at once with the current time, subject
                // to the company setting checked in QuitarParcelaAVista.
                if (parcela.AVista)
                {
                    QuitarParcelaAVista(usuarioIdentity.NomeUsuario, parcela, DateTime.Now);
                }
            }

            return listaParcelas;
        }

        /// <summary>
        /// Parses every id with ObjectId.Parse. It settles each installment now and saves all of
        /// them in one update, including any left unsettled by the company setting.
        /// </summary>
        public void QuitarParcelasAvista(IEnumerable<string> parcelas, IUsuarioIdentity usuarioIdentity)
        {
            var parcelasRecebimento = _parcelaRecebimentoRepositoryRead.GetIn(x => x.Id, parcelas.Select(ObjectId.Parse));

            foreach (var parcela in parcelasRecebimento)
            {
                QuitarParcelaAVista(usuarioIdentity.NomeUsuario, parcela, DateTime.Now);
            }
            _parcelaRecebimentoRepositoryWrite.Update(parcelasRecebimento);
        }

        /// <summary>
        /// Settles an installment for its full value using the account, company and payment species
        /// of its last history entry. This needs at least one history entry, which Efetivar
        /// provides for generated installments. The order provider always returns 0.
        /// </summary>
        private void QuitarParcelaAVista(string nomeUsuario, Parcela parcela, DateTime dataQuitacao)
        {
            var configuracoes = ConfiguracaoService.ObterConfiguracao(parcela.Empresa.Id.ToString());

            // Skips only when the setting is explicitly false. A missing configuration, financial
            // section or setting compares as not equal to false, so settlement goes ahead.
            if (configuracoes?.Financeiro?.QuitarParcelaAVistaAutomaticamente?.Valor == false) return;

            var ultimoHistorico = parcela.Historico.LastOrDefault();
            QuitacaoFactory.Init()
                .AdicionarParcela(parcela)
                .SetarConta(ultimoHistorico.Conta)
                .SetarData(dataQuitacao)
                .SetarTipoOperacao(TipoOperacaoFactory.Init()
                    .SetarTotalParcelas(parcela.Valor)
                    .SetarValorQuitado(parcela.Valor)
                    .Criar()
                )
                .SetarEmpresa(ultimoHistorico.Empresa)
                .SetarEspeciePagamento(ultimoHistorico.EspeciePagamento)
                .SetarNomeUsuario(nomeUsuario)
                .SetarValor(parcela.Valor)
                .Criar()
                .Executar(o => 0); 
        }

        /// <summary>
        /// The card installment copies document, species, company, plan, cost center and account
        /// from the settled installment, and its pessoa comes from the card DTO. The original
        /// customer is kept as the fiscal-document person, falling back to ObjectId.Empty and an
        /// empty name. The "as" cast yields null if the factory builds another type.
        /// </summary>
        private ParcelaRecebimentoCartao ObterParcelaCartao(ParcelaRecebimento parcelaRecebimento, int ordem, CartaoDto cartaoDto, DateTime vencimento, decimal valor, IUsuarioIdentity usuarioIdentity)
        {
            return ParcelaFactory.Init()
                .SetarDescricao(string.Format("Código autorização: {0}", cartaoDto.CodigoAutorizacaoTransacao))
                .SetarOrdem(ordem)
                .SetarDocumento(parcelaRecebimento.Documento)
                .SetarPessoa(PessoaProjection.Morfar(cartaoDto.Pessoa))
                .SetarEspeciePagamento(parcelaRecebimento.EspeciePagamento)
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarEmpresa(parcelaRecebimento.Empresa)
                .SetarPlanoConta(parcelaRecebimento.PlanoConta)
                .SetarCentroCusto(parcelaRecebimento.CentroCusto)
                .SetarConta(parcelaRecebimento.Conta)
                .SetarTaxaRede(AdministradoraCartaoProjection.Morfar(cartaoDto.TaxaDto))
                .SetarDescricaoRede(cartaoDto.Rede)
                .SetarIsCarteiraDigital(false)
                .SetarPessoaDocumentoFiscalReferencia(parcelaRecebimento.Pessoa?.Id ?? ObjectId.Empty)
                .SetarPessoaDocumentoFiscalNome(parcelaRecebimento.Pessoa?.Nome ?? string.Empty)
                .SetarVencimento(vencimento)
                .SetarDataEmissao(DateTime.Now)
                .SetarValor(valor)
                .Criar() as ParcelaRecebimentoCartao;
        }

        /// <summary>
        /// Wallet counterpart of ObterParcelaCartao. It differs in taking the order after the
        /// transaction DTO and in setting IsCarteiraDigital to true.
        /// </summary>
        private ParcelaRecebimentoCarteiraDigital ObterParcelaCarteiraDigital(ParcelaRecebimento parcelaRecebimento, TransacaoCarteiraDigitalDto carteiraDigitalDto, int ordem, DateTime vencimento, decimal valor, IUsuarioIdentity usuarioIdentity)
        {
            return ParcelaFactory.Init()
                .SetarDescricao(string.Format("Código autorização: {0}", carteiraDigitalDto.CodigoAutorizacaoTransacao))
                .SetarOrdem(ordem)
                .SetarDocumento(parcelaRecebimento.Documento)
                .SetarPessoa(PessoaProjection.Morfar(carteiraDigitalDto.Pessoa))
                .SetarEspeciePagamento(parcelaRecebimento.EspeciePagamento)
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarEmpresa(parcelaRecebimento.Empresa)
                .SetarPlanoConta(parcelaRecebimento.PlanoConta)
                .SetarCentroCusto(parcelaRecebimento.CentroCusto)
                .SetarConta(parcelaRecebimento.Conta)
                .SetarTaxaRede(AdministradoraCartaoProjection.Morfar(carteiraDigitalDto.TaxaDto))
                .SetarDescricaoRede(carteiraDigitalDto.Rede)
                .SetarIsCarteiraDigital(true)
                .SetarPessoaDocumentoFiscalReferencia(parcelaRecebimento.Pessoa?.Id ?? ObjectId.Empty)
                .SetarPessoaDocumentoFiscalNome(parcelaRecebimento.Pessoa?.Nome ?? string.Empty)
                .SetarVencimento(vencimento)
                .SetarDataEmissao(DateTime.Now)
                .SetarValor(valor)
                .Criar() as ParcelaRecebimentoCarteiraDigital;
        }

        /// <summary>
        /// Returns the date unchanged when there is no rate. More than 5 receiving days are added
        /// as calendar days; for example, 30 days from the 1st gives the 31st. Five or fewer are
        /// handed to ObterDataEmDiaUtil.
        /// </summary>
        private DateTime ObterDataVencimento(DateTime dataVencimento, TaxaDto taxa)
        {
            if (taxa != null)
            {
                if (taxa.DiasRecebimento > 5)
                {
                    return dataVencimento.AddDays(taxa.DiasRecebimento);
                }
                else
                {
                    return dataVencimento.ObterDataEmDiaUtil(taxa.DiasRecebimento);
                }
            }
            return dataVencimento;
        }

        /// <summary>
        /// Sums ValorTotal over the person's active pending installments and returns 0 when there
        /// are none.
        /// </summary>
        public decimal ObterSaldoDevedor(string pessoaId)
        {
            var recebimentos = _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorPessoa(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoaId)));

            return recebimentos.Sum(x => x.ValorTotal);
        }

        /// <summary>
        /// Runs the plain settlement path with the extrato flag set. It applies no interest or fine
        /// configuration to the remainder and returns the in-memory installments without reloading
        /// them.
        /// </summary>
        public IEnumerable<RecebimentoDto> QuitarComExtratoBancario(QuitacaoDto quitacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var parcelas = _parcelaRecebimentoRepositoryRead.GetIn(x => x.Id, quitacaoDto.Parcelas.Select(x => MongoDB.Bson.ObjectId.Parse(x.Id)));
            var quitacao = QuitacaoProjection.Morfar(quitacaoDto, parcelas, ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario, true);
            quitacao.Executar(ObterProximaOrdem);

            var parcelasQuitadas = quitacao.ParcelasQuitadas.OfType<ParcelaRecebimento>().ToListEmptyWhenNull();
            _parcelaRecebimentoRepositoryWrite.Update(parcelasQuitadas);

            if (quitacao.ParcelaPendente.IsNotNull())
            {
                var parcelaPendenteRecebimento = quitacao.ParcelaPendente as ParcelaRecebimento;

                _parcelaRecebimentoRepositoryWrite.Add(parcelaPendenteRecebimento);
                parcelasQuitadas.Add(parcelaPendenteRecebimento);
            }

            return RecebimentoProjection.ProjectedAsCollectionDto(parcelasQuitadas);
        }

        public RecebimentoBoletoDto QuitarParcelaBoletoComArquivoRetorno(QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto quitacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var parcela = _parcelaRecebimentoRepositoryRead.GetOneBy(x => x.Id, quitacaoDto.ParcelaReferencia.TryParseReferencia());
            // Only boleto installments can be settled from a bank return file; any other kind
            // fails the assertion.
            AssertionConcern.AssertArgumentTrue(parcela.Is<ParcelaRecebimentoBoleto>(), string.Format(Messages.exception_Invalido, "Parcela recebimento"));

            var quitacao = QuitacaoProjection.Morfar(quitacaoDto, parcela, ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario);
            quitacao.Executar(ObterProximaOrdem);

            var parcelaQuitada = quitacao.ParcelaQuitada as ParcelaRecebimento;
            _parcelaRecebimentoRepositoryWrite.Update(parcelaQuitada);
            
            // With or without a pending remainder, the response describes the settled installment;
            // the remainder is only saved.
            if (quitacao.ParcelaPendente.IsNull())
            {
                return RecebimentoProjection.ProjectedAsRecebimentoBoletoDto(parcelaQuitada);
            }

            var parcelaPendenteRecebimento = quitacao.ParcelaPendente as ParcelaRecebimento;
            _parcelaRecebimentoRepositoryWrite.Add(parcelaPendenteRecebimento);

            return RecebimentoProjection.ProjectedAsRecebimentoBoletoDto(parcelaQuitada);
        }

        /// <summary>
        /// Convenience overload that reads the person and document from an existing installment.
        /// </summary>
        private int ObterProximaOrdem(Parcela parcela)
        {
            return ObterProximaOrdem(parcela.PessoaReferencia, parcela.Documento);
        }

        /// <summary>
        /// Looks at every installment with the same person and document. It returns the first order
        /// value when there are none, and otherwise the highest order plus one; existing orders 1,
        /// 2 and 4 give 5.
        /// </summary>
        private int ObterProximaOrdem(ObjectId pessoaReferencia, string documento)
        {
            var parcelasAnteriores = _parcelaRecebimentoRepositoryRead.Find(ParcelaSpecification<ParcelaRecebimento>.PorPessoaEDocumento(pessoaReferencia, documento));

            if (!parcelasAnteriores.Any())
            {
                return (int)OrdemParcelaEnumerador.Primeira;
            }

            return parcelasAnteriores.OrderBy(x => x.Ordem).Last().Ordem + 1;
        }

        /// <summary>
        /// Active pending installments of one person, projected to DTOs.
        /// </summary>
        public IEnumerable<RecebimentoDto> ObterPendentes(string pessoaReferencia)
        {
            return RecebimentoProjection.ProjectedAsCollectionDto(_parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorPessoa(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoaReferencia))));
        }

        /// <summary>
        /// Looks up by the numeric Referencia field, not by the ObjectId.
        /// </summary>
        public RecebimentoDto ObterPorReferencia(long referencia)
        {
            return RecebimentoProjection.ProjectedAsDto(_parcelaRecebimentoRepositoryRead.GetOneBy(x => x.Referencia, referencia));
        }

        /// <summary>
        /// History entries of the person's active installments whose due date falls in the given
        /// range.
        /// </summary>
        public async Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaPessoaPorPeriodo(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var resultado = await _parcelaRecebimentoRepositoryRead.ObterHistoricosParcela(ParcelaRecebimentoSpecifications.PorVencimento(ParcelaRecebimentoSpecifications.PorPessoa(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoaReferencia), dataInicial, dataFinal));

            return HistoricoParcelaProjection.ProjectedAsCollectionDto(resultado);
        }

        /// <summary>
        /// Resolves every person in the segmentation first, then queries installment history by
        /// that id list and due-date range.
        /// </summary>
        public async Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(string tipoSegmentacaoReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var pessoaSpecification = PessoaSpecifications.PorSegmentacao(tipoSegmentacaoReferencia);
            var pessoas = _pessoaRepositoryRead.Find(pessoaSpecification);
            var pessoasIds = pessoas.Select(x => x.Id);

            var resultado = await _parcelaRecebimentoRepositoryRead.ObterHistoricosParcela(ParcelaRecebimentoSpecifications.PorVencimento(ParcelaRecebimentoSpecifications.PorPessoas(EntitySpecification<ParcelaRecebimento>.Ativo(), pessoasIds), dataInicial, dataFinal));

            return HistoricoParcelaProjection.ProjectedAsCollectionDto(resultado);
        }

        /// <summary>
        /// Active installments due in the range that are in the overdue situation.
        /// </summary>
        public IEnumerable<RecebimentoRenegociacaoDto> ObterParcelasAtrasadasPorVencimento(DateTime dataInicial, DateTime dataFinal)
        {
            var recebimentos = RecebimentoProjection.ProjectedAsCollectionDto(_parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoAtrasada(ParcelaRecebimentoSpecifications.PorVencimento(Domain.Core.EntitySpecification<ParcelaRecebimento>.Ativo(), dataInicial, dataFinal))));

            return CriarRecebimentoRenegociacaoDto(recebimentos);
        }

        /// <summary>
        /// Active installments due in the range that are pending but not yet overdue.
        /// </summary>
        public IEnumerable<RecebimentoRenegociacaoDto> ObterParcelasPendentesPorVencimento(DateTime dataInicial, DateTime dataFinal)
        {
            var recebimentos = RecebimentoProjection.ProjectedAsCollectionDto(_parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorSituacaoPendenteMasNaoAtrasada(ParcelaRecebimentoSpecifications.PorVencimento(Domain.Core.EntitySpecification<ParcelaRecebimento>.Ativo(), dataInicial, dataFinal))));

            return CriarRecebimentoRenegociacaoDto(recebimentos);
        }

        /// <summary>
        /// Flattens each receivable into a renegotiation row with customer contact data. Text
        /// fields go through ToStringEmptyWhenNull, the mobile number is the first listed mobile or
        /// empty, and the principal and WhatsApp phones may stay null.
        /// </summary>
        public IEnumerable<RecebimentoRenegociacaoDto> CriarRecebimentoRenegociacaoDto(IEnumerable<RecebimentoDto> recebimentos)
        {
            var listaRecebimentos = new List<RecebimentoRenegociacaoDto>();

            foreach (var recebimento in recebimentos)
            {
                RecebimentoRenegociacaoDto recebimentoRenegociacao = new RecebimentoRenegociacaoDto()
                {
                    Id = recebimento.Id,
                    DataEmissao = recebimento.DataEmissao,
                    DataVencimento = recebimento.DataVencimento,
                    Documento = recebimento.Documento,
                    Ordem = recebimento.Ordem,
                    Juro = recebimento.Juro,
                    Multa = recebimento.Multa,
                    ValorTotal = recebimento.ValorTotal,
                    Valor = recebimento.Valor,
                    ValorQuitacao = recebimento.ValorQuitacao,
                    Descricao = recebimento.Descricao.ToStringEmptyWhenNull(),
                    EmpresaNome = recebimento.Empresa.Nome.ToStringEmptyWhenNull(),
                    PessoaReferencia = recebimento.Pessoa.Id,
                    PessoaNome = recebimento.Pessoa.Nome.ToStringEmptyWhenNull(),
                    CpfCnpjFormatado = recebimento.Pessoa?.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                    TelefoneCelular = recebimento.Pessoa?.Celulares.Any() == true ? recebimento.Pessoa?.Celulares.FirstOrDefault()?.Numero : string.Empty,
                    TelefonePrincipal = recebimento.Pessoa?.TelefonePrincipal?.Numero,
                    TelefoneWhatsapp = recebimento.Pessoa?.TelefoneWhatsApp?.Numero,
                    EmailCobrancaPrincipal = recebimento.Pessoa?.EmailCobrancaPrincipal?.Endereco?.ToStringEmptyWhenNull(),
                    IsBoleto = recebimento.IsBoleto
                };

                listaRecebimentos.Add(recebimentoRenegociacao);
            }

            return listaRecebimentos;
        }

        /// <summary>
        /// Each id is parsed with ObjectId.Parse, so one malformed id fails the whole call with a
        /// FormatException.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoDto> ObterPorId(params string[] ids)
        {
            return RecebimentoProjection.ProjectedAsCollectionDto(_parcelaRecebimentoRepositoryRead.GetIn(x => x.Id, ids.Select(x => MongoDB.Bson.ObjectId.Parse(x))));
        }

        /// <summary>
        /// Prefills a settlement form with the current time from the clock service and the active
        /// accounts.
        /// </summary>
        public QuitacaoDto ObterQuitacaoDto()
        {
            var quitacaoDto = new QuitacaoDto();

            quitacaoDto.DataHora = _relogioService.DataHora;
            quitacaoDto.Contas = ContaProjection.ProjectedAsCollectionDto(_contaRepositoryRead.GetByFields(x => x.Ativo.Equals(true)));

            return quitacaoDto;
        }

        private Emitente ObterEmitente(IUsuarioIdentity usuarioIdentity)
        {
            // The emitter is the company in the user's identity; IdEmpresa must parse as an
            // ObjectId.
            return _emitenteRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }

        private static ISpecification<ParcelaRecebimento> ObterSpecficationOpcaoVencimento(PesquisaPagarReceberDto informacaoPesquisa, ISpecification<ParcelaRecebimento> specification)
        {
            switch (informacaoPesquisa.OpcaoVencimento.Codigo)
            {
                case (int)OpcoesVencimentoEnumerador.VenceHoje:
                    return ParcelaRecebimentoSpecification.VenceHoje(specification);
                case (int)OpcoesVencimentoEnumerador.Todos:
                    return specification;
                case (int)OpcoesVencimentoEnumerador.APartirDoProximoAno:
                    return ParcelaRecebimentoSpecification.VencimentoProximoAno(specification);
                case (int)OpcoesVencimentoEnumerador.APartirDos6MesesAtuais:
                    return ParcelaRecebimentoSpecification.VencimentoProximos6Meses(specification);
                case (int)OpcoesVencimentoEnumerador.APartirDos30DiasAtuais:
                    return ParcelaRecebimentoSpecification.VencimentoProximos30Dias(specification);
                case (int)OpcoesVencimentoEnumerador.APartirDos10DiasAtuais:
                    return ParcelaRecebimentoSpecification.VencimentoProximos10Dias(specification);
                case (int)OpcoesVencimentoEnumerador.Somente10UltimosDias:
                    return ParcelaRecebimentoSpecification.VencimentoUltimo10Dias(specification);
                case (int)OpcoesVencimentoEnumerador.Somente30UltimosDias:
                    return ParcelaRecebimentoSpecification.VencimentoUltimo30Dias(specification);
                case (int)OpcoesVencimentoEnumerador.Somente6UltimosMeses:
                    return ParcelaRecebimentoSpecification.VencimentoUltimo6Meses(specification);
                case (int)OpcoesVencimentoEnumerador.Somente12UltimosMeses:
                    return ParcelaRecebimentoSpecification.VencimentoUltimoAno(specification);
            }

            return specification;
        }

        #region Arquivos

        /// <summary>
        /// Obtém as imagens anexadas ao recebimento
        /// </summary>
        public async Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterImagens(string recebimentoReferencia)
        {
            // Creates the folder when missing so the directory listing below does not fail on
            // first use.
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            var lista = await Task.Factory.StartNew(() =>
            {
                var directoryInfo = new DirectoryInfo(PastaImagens);
                // Only files named "{reference}-*.png" are returned, with their bytes and creation
                // time.
                var listaImagens = directoryInfo.GetFiles($"{recebimentoReferencia}-*.png").Select(fileInfo => new AnexoPagamentoRecebimentoDto() { FileName = fileInfo.Name, Image = File.ReadAllBytes(fileInfo.FullName), DataCriacao = fileInfo.CreationTime }).ToList();

                return listaImagens;
            });

            return lista;
        }

        /// <summary>
        /// Obtém os arquivos anexados ao recebimento
        /// </summary>
        public async Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterArquivos(string recebimentoReferencia)
        {
            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            var lista = await Task.Factory.StartNew(() =>
            {
                var directoryInfo = new DirectoryInfo(PastaArquivos);
                // The stored name is split at the first dash only. For example,
                // "{id}-relatorio-final.pdf" gives NomeArquivo "relatorio-final.pdf". The content
                // is returned as Base64.
                var listaImagens = directoryInfo.GetFiles($"{recebimentoReferencia}-*").Select(fileInfo => new AnexoPagamentoRecebimentoDto() { FileName = fileInfo.Name, Arquivo = Convert.ToBase64String(File.ReadAllBytes(fileInfo.FullName)), NomeArquivo = fileInfo.Name.Split(new[] { '-' }, 2)[1], DataCriacao = fileInfo.CreationTime }).ToList();

                return listaImagens;
            });

            return lista;
        }

        public void SalvarAnexosLista(PagamentoRecebimentoDto dto)
        {
            // Uses the DTO's own id as the attachment prefix.
            SalvarAnexos(dto, dto.Id);
        }

        /// <summary>
        /// Both folders are created before deleting and rewriting attachments. Deletions match
        /// files on recebimentoDto.Id while new files are named from id; in Adicionar those can
        /// differ.
        /// </summary>
        private void SalvarAnexos(PagamentoRecebimentoDto recebimentoDto, string id)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            ExcluirImagens(recebimentoDto);
            ExcluirArquivos(recebimentoDto);

            #region Persistir imagens e arquivos
            CriarAnexos(recebimentoDto, id);
            #endregion
        }

        /// <summary>
        /// First deletes the images the user removed, matched by exact file name. Then, if the DTO
        /// still carries any image, it deletes every image of the installment, because
        /// CriarImagensContrato rewrites them all numbered from 1.
        /// </summary>
        private void ExcluirImagens(PagamentoRecebimentoDto dto)
        {
            if (dto.AnexosExluidos.Any(x => x.IsImage))
            {
                ExcluirAnexos(dto.AnexosExluidos.Where(x => x.IsImage).Select(anexo => anexo.FileName).ToArray(), $"{dto.Id}-*.png", PastaImagens);
            }

            if (dto.Anexos.Any(x => x.IsImage))
            {
                ExcluirAnexos($"{dto.Id}-*.png", PastaImagens);
            }
        }
        /// <summary>
        /// Same pattern for non-image files. The first step runs when any attachment was removed
        /// but deletes only the non-image names; the second clears all of the installment's files
        /// when non-image attachments remain to be rewritten.
        /// </summary>
        private void ExcluirArquivos(PagamentoRecebimentoDto dto)
        {
            if (dto.AnexosExluidos.Any())
            {
                ExcluirAnexos(dto.AnexosExluidos.Where(x=> !x.IsImage).Select(x => x.FileName).ToArray(), $"{dto.Id}-*", PastaArquivos);
            }

            if (dto.Anexos.Any(x => !x.IsImage))
            {
                ExcluirAnexos($"{dto.Id}-*", PastaArquivos);
            }
        }

        /// <summary>
        /// Lists matches recursively and deletes only names present in fileNames. Any exception is
        /// logged and swallowed, which ends the remaining deletions of this call.
        /// </summary>
        private void ExcluirAnexos(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var info = new DirectoryInfo(pasta);

                foreach (var file in info.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    if (file.Name.In(fileNames))
                    {
                        file.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        /// <summary>
        /// Deletes every file matching the pattern; errors are logged, not thrown.
        /// </summary>
        private void ExcluirAnexos(string pesquisa, string pasta)
        {
            try
            {
                var info = new DirectoryInfo(pasta);

                foreach (var file in info.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    file.Delete();
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        /// <summary>
        /// Images are written before files, and each kind handles its own errors.
        /// </summary>
        private void CriarAnexos(PagamentoRecebimentoDto recebimentoDto, string id)
        {
            CriarImagensContrato(recebimentoDto, id);
            CriarArquivosContrato(recebimentoDto, id);
        }

        /// <summary>
        /// The counter advances only after a successful save, so a failed image does not leave a
        /// gap: three images with the second failing are saved as -1.png and -2.png.
        /// </summary>
        private void CriarImagensContrato(PagamentoRecebimentoDto recebimentoDto, string id)
        {
            var i = 1;

            foreach (var imagem in recebimentoDto.Anexos.Where(x => x.IsImage))
            {
                var nomeArquivo = $"{id}-{i}.png";
                try
                {
                    // The incoming bytes are decompressed and converted to an image before saving.
                    var image = imagem.Image.Decompress().ToImage();
                    image.Save(CombinarNaPasta(PastaImagens, nomeArquivo));
                    i++;
                }
                catch (Exception er)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao criar imagem {nomeArquivo}", er);
                }
            }

        }

        /// <summary>
        /// Decodes each non-image attachment from Base64 and writes it as "{id}-{NomeArquivo}",
        /// replacing a file of the same name. Invalid Base64 or a rejected path is logged, and the
        /// loop moves on to the next file.
        /// </summary>
        private void CriarArquivosContrato(PagamentoRecebimentoDto recebimentoDto, string id)
        {
            foreach (var arquivo in recebimentoDto.Anexos.Where(x => !x.IsImage))
            {
                try
                {
                    var file = Convert.FromBase64String(arquivo.Arquivo);

                    var nomeArquivo = $"{id}-{arquivo.NomeArquivo}";
                    File.WriteAllBytes(CombinarNaPasta(PastaArquivos, nomeArquivo), file);
                }
                catch (Exception er)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao salvar arquivo na pasta {PastaArquivos}", er);
                }
            }

        }

        /// <summary>
        /// Resolves the name inside the folder and throws ArgumentException when the result lands
        /// elsewhere; for example, a name like "../x" resolves to the parent folder. The trailing
        /// separator keeps a sibling such as "Imagens2" from passing the prefix test.
        /// </summary>
        private static string CombinarNaPasta(string pasta, string nomeArquivo)
        {
            var pastaCompleta = Path.GetFullPath(pasta).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var caminho = Path.GetFullPath(Path.Combine(pastaCompleta, nomeArquivo));

            if (!caminho.StartsWith(pastaCompleta, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format(Messages.exception_Invalido, nameof(nomeArquivo)));
            }

            return caminho;
        }
        #endregion
    }
}
