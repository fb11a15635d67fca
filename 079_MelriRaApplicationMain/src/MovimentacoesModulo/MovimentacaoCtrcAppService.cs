/*
 * Manages CTRC movements for the user's company: searching them, creating and updating them with
 * their payment installments, preparing the form data the client edits, and cancelling them. Add
 * and update share one path. Morfar builds the entity from the DTO and the company's Pessoa
 * record. PreencherPagamento then completes each installment from records loaded in bulk, and the
 * installments are settled and written to their own repository before the CTRC itself is written.
 * PreencherDto attaches the company's default plano de conta and centro de custo, the active
 * accounts and payment forms, and the model and freight options. Cancellation cancels the stored
 * installments first, then flags and saves the CTRC.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.CentroCustos;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.FormasPagamento;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PlanosConta;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.ModeloDocumentoFiscal;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Modelos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Modelos.Ctr;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Modelos.Nf;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Historicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal.Cte;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Nfe61;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Pdvs;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.TipoAmbienteEmissorNfe;
using MelriRa.Infrastructure.Crosscutting.Model.TiposDocumento;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Validation.Validations;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// The CTRC read and write repositories go to the base class and are reached here as
    /// RepositoryRead and RepositoryWrite. Installments are written through a separate repository.
    /// </summary>
    public class MovimentacaoCtrcAppService : CrudEmpresaAppService<MovimentacaoCtrc, MovimentacaoCtrcDto>,
        IMovimentacaoCtrcAppService
    {
        /// <summary>
        /// Generic movements, linked to a CTRC by its MovimentacoesReferencias, are read through
        /// this repository in AtualizarDto.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;  
        private readonly IRepositoryRead<Cheque> _chequeRepositoryRead;
        private readonly IParcelaPagamentoRepositoryWrite _parcelaPagamentoRepositoryWrite;
        /// <summary>
        /// Reads installments from their own store, so Cancelar works on the stored installment
        /// state rather than the copy embedded in the CTRC.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        private readonly IMovimentacaoCtrcRepositoryRead _movimentacaoCtrcRepositoryRead;
        public MovimentacaoCtrcAppService(IRepositoryRead<MovimentacaoCtrc> ctrcRepositoryRead, IRepositoryWrite<MovimentacaoCtrc> ctrcRepositoryWrite, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead, IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead, IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead, IContaRepositoryRead contaRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IRepositoryRead<Pessoa> pessoaRepositoryRead, IRepositoryRead<Cheque> chequeRepositoryRead, IParcelaPagamentoRepositoryWrite parcelaPagamentoRepositoryWrite, IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead, IMovimentacaoCtrcRepositoryRead movimentacaoCtrcRepositoryRead) : base(ctrcRepositoryRead, ctrcRepositoryWrite)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _chequeRepositoryRead = chequeRepositoryRead;
            _parcelaPagamentoRepositoryWrite = parcelaPagamentoRepositoryWrite;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            _movimentacaoCtrcRepositoryRead = movimentacaoCtrcRepositoryRead;
        }

        /// <summary>
        /// The search's Informacao must be a PesquisaMovimentacaoCtrcDto. The `as` cast otherwise
        /// yields null, and reading Situacao then throws. The filter is active records of the
        /// user's company, narrowed by the requested situation.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var pesqMovimentacaoCtrc = pesquisa.Informacao as PesquisaMovimentacaoCtrcDto;
            return await Pesquisar(
                MovimentacaoCtrcSpecification.PorSituacao(EntityEmpresaSpecification<MovimentacaoCtrc>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                pesqMovimentacaoCtrc.Situacao), pesqMovimentacaoCtrc.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// Same as PesquisarAtivos, except the base filter keeps only the company's inactive
        /// records.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var pesqMovimentacaoCtrc = pesquisa.Informacao as PesquisaMovimentacaoCtrcDto;
            return await Pesquisar(
                MovimentacaoCtrcSpecification.PorSituacao(EntityEmpresaSpecification<MovimentacaoCtrc>.InativoPorEmpresa(usuarioIdentity.IdEmpresa),
                    pesqMovimentacaoCtrc.Situacao), pesqMovimentacaoCtrc.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// The repository applies the specification, the free-text filter and the paging (page 1
        /// and size 15 by default). The descending DataEmissao sort runs afterwards on the returned
        /// page only, so it orders rows within a page, not across pages.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<MovimentacaoCtrc> specification, string informacao, short pagina = 1, short tamanho = 15)
        {
            var resultado = await _movimentacaoCtrcRepositoryRead.Find(specification, informacao, pagina, tamanho);
            return resultado.ProjectedAsDto(MovimentacaoCtrcProjection.ProjectedAsCollectionDto(resultado.Lista.OrderByDescending(x => x.DataEmissao)));
        }

        /// <summary>
        /// Filters by situation, the initial and final date-time, company and person reference,
        /// with no free-text term. Informacao must be a PesquisaMovimentacaoCtrcDto, as in the
        /// simple searches.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var asPesquisa = pesquisaDto.Informacao as PesquisaMovimentacaoCtrcDto;
            var referenciaCtrc = asPesquisa.PessoaReferencia;
            var pagina = await _movimentacaoCtrcRepositoryRead.Find(MovimentacaoCtrcSpecification.ObterAvancadoSpecification(asPesquisa.Situacao, asPesquisa.DataHoraInicial, asPesquisa.DataHoraFinal, usuarioIdentity.IdEmpresa, referenciaCtrc), pagina: pesquisaDto.Pagina, tamanho: pesquisaDto.Tamanho);
            return pagina.ProjectedAsDto(MovimentacaoCtrcProjection.ProjectedAsCollectionDto(pagina.Lista.OrderByDescending(x => x.DataEmissao)));
        }

        /// <summary>
        /// Rejects duplicates, builds the entity and completes its installments. When installments
        /// exist, it effectivates them, settles the at-sight ones and stores them before the CTRC
        /// is added.
        /// </summary>
        public override async Task<MovimentacaoCtrcDto> Adicionar(MovimentacaoCtrcDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // A duplicate is a stored CTRC with the same Numero, Serie and emitter whose Cancelado
            // flag is false and whose Situacao is not Cancelado. For example, number 10 series 1
            // from the same emitter is refused unless the earlier one was cancelled.
            // AssertArgumentFalse raises the message when Any is true.
            AssertionConcern.AssertArgumentFalse(_movimentacaoCtrcRepositoryRead.GetByFields(
                    x => x.Numero.Equals(dto.Numero),
                    x => x.Serie.Equals(dto.Serie),
                    x => x.Emissor.PessoaReferencia.Equals(dto.Emissor.Id.TryParseReferencia()),
                    x => !x.Cancelado
                ).Any(x => x.Serie == dto.Serie && !x.Situacao.Is<Cancelado>()),
               "Atenção! CTRC já cadastrado!");
            // PreencherPagamento must run before EfetivarParcelas so each installment already
            // carries its person, account, plano de conta, centro de custo and cheques.
            var objeto = Morfar(dto, usuarioIdentity);
            PreencherPagamento(objeto);

            if (!objeto.PagamentoRecebimento.Parcelas.IsEmpty())
            {
                // The CTRC number, as text, is passed to EfetivarParcelas along with the user
                // name.
                objeto.PagamentoRecebimento.EfetivarParcelas(usuarioIdentity.NomeUsuario, dto.Numero.ToString(), false);
                objeto.PagamentoRecebimento.QuitarParcelasAVista(usuarioIdentity.NomeUsuario, false);
                // Only the ParcelaPagamento instances are written, and they are written before the
                // CTRC.
                _parcelaPagamentoRepositoryWrite.Add(objeto.PagamentoRecebimento.Parcelas.OfType<ParcelaPagamento>());
            }

            RepositoryWrite.Add(objeto);
            // The projection to a DTO runs on a thread-pool task, and the method awaits it.
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        /// <summary>
        /// Unlike Adicionar, this performs no duplicate check. It follows the same installment
        /// steps, writing them with Add, and then merges the stored record into the new entity
        /// before Update.
        /// </summary>
        public override async Task<MovimentacaoCtrcDto> Atualizar(MovimentacaoCtrcDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var objeto = Morfar(dto, usuarioIdentity);
            // The stored CTRC is read by the DTO's Id. It is handed to objeto.Atualizar only after
            // the payment has been filled.
            var ctrcDb = RepositoryRead.GetById(dto.Id.TryParseReferencia());
            PreencherPagamento(objeto);

            if (!objeto.PagamentoRecebimento.Parcelas.IsEmpty())
            {
                objeto.PagamentoRecebimento.EfetivarParcelas(usuarioIdentity.NomeUsuario, dto.Numero.ToString(), false);
                objeto.PagamentoRecebimento.QuitarParcelasAVista(usuarioIdentity.NomeUsuario, false);
                _parcelaPagamentoRepositoryWrite.Add(objeto.PagamentoRecebimento.Parcelas.OfType<ParcelaPagamento>());
            }

            objeto.Atualizar(usuarioIdentity.NomeUsuario, ctrcDb);
            RepositoryWrite.Update(objeto);
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        /// <summary>
        /// Gathers every cheque reference from each installment's history and every installment's
        /// person plus the company. It then loads all planos de conta and centros de custo, the
        /// active accounts, and the referenced cheques and persons in bulk. This avoids a query per
        /// installment. Each installment fills itself from these sets, and the filled list is
        /// handed to Criar.
        /// </summary>
        private void PreencherPagamento(MovimentacaoCtrc ctrcDto)
        {
            var chequesId = ctrcDto.PagamentoRecebimento.Parcelas.SelectMany(parcela =>
                parcela.Historico.Select(historico => historico.ChequeReferencia));

            // The company is added so its Pessoa is among the loaded records. Union already drops
            // repeated ids before Distinct runs.
            var referencias = ctrcDto.PagamentoRecebimento.Parcelas.Select(parcela => parcela.PessoaReferencia).Union(new List<ObjectId> {ctrcDto.EmpresaReferencia});
            var planosConta = _planoContaRepositoryRead.GetAll();
            var centrosCusto = _centroCustoRepositoryRead.GetAll();

            var contas = _contaRepositoryRead.GetByFields(conta => conta.Ativo);
            // Cheques are materialized with ToList once. The other sets are passed to every
            // Preencher call as returned by the repositories.
            var cheques = _chequeRepositoryRead.GetIn(x => x.Id, chequesId.Distinct()).ToList();
            var pessoas = _pessoaRepositoryRead.GetIn(pessoa => pessoa.Id, referencias.Distinct());

            var criarParcelas = ctrcDto.PagamentoRecebimento.Parcelas.Select(p => p.Preencher(pessoas, contas, planosConta, centrosCusto, cheques)).ToList();

            ctrcDto.PagamentoRecebimento.Criar(criarParcelas);
        }

        /// <summary>
        /// The company's Pessoa is loaded by the user's IdEmpresa. ObjectId.Parse throws a
        /// FormatException if that id is not a valid ObjectId string. The projected company and
        /// user name go to the projection that builds the entity.
        /// </summary>
        protected override MovimentacaoCtrc Morfar(MovimentacaoCtrcDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var empresa = PessoaProjection.ProjectedAsDto(_pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)));
            return MovimentacaoCtrcProjection.Morfar(dto, empresa, usuarioIdentity.NomeUsuario);
        }

        protected override MovimentacaoCtrcDto Projetar(MovimentacaoCtrc internacao)
        {
            return MovimentacaoCtrcProjection.ProjectedAsDto(internacao);
        }

        /// <summary>
        /// Delegates to the collection projection used by the base CRUD service.
        /// </summary>
        protected override IEnumerable<MovimentacaoCtrcDto> Projetar(IEnumerable<MovimentacaoCtrc> lista)
        {
            return MovimentacaoCtrcProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// Returns an empty DTO carrying only the form options and defaults from PreencherDto, so
        /// it throws the same errors when the defaults are not configured.
        /// </summary>
        public async Task<MovimentacaoCtrcDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            var dto = new MovimentacaoCtrcDto();
            await PreencherDto(dto, usuarioIdentity.IdEmpresa);
            return dto;
        }

        /// <summary>
        /// The stored CTRC is looked up only for a non-null, non-transient DTO. If none is found,
        /// the given DTO (or a new one when null) just receives the form options. Otherwise the
        /// result is rebuilt from the stored record, so values sent by the client are replaced. The
        /// stored record's linked movements are attached.
        /// </summary>
        public async Task<MovimentacaoCtrcDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, MovimentacaoCtrcDto movimentacaoDto)
        {
            MovimentacaoCtrc movimentacaoCtrcDaBase = null;
            if (!movimentacaoDto.IsNull() && !movimentacaoDto.IsTransient())
            {
                movimentacaoCtrcDaBase = _movimentacaoCtrcRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoDto.Id));
            }

            if (movimentacaoCtrcDaBase.IsNull())
            {
                var asDto = movimentacaoDto.IsNull() ? new MovimentacaoCtrcDto() : movimentacaoDto;
                return await PreencherDto(asDto, usuarioIdentity.IdEmpresa);
            }
           
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimentacaoCtrcDaBase.MovimentacoesReferencias);
            var dto = MovimentacaoCtrcProjection.ProjectedAsDto(movimentacaoCtrcDaBase);
            dto.Movimentacoes = MovimentacaoProjection.ProjectedAsCollectionDto(movimentacoes);
            await PreencherDto(dto, usuarioIdentity.IdEmpresa);

            // The DTO is already complete here. StartNew only returns it through another task.
            return await Task.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// Runs on a thread-pool task, and exceptions thrown inside surface when the caller awaits.
        /// Both defaults come from the company configuration and are resolved by unique code
        /// through Obter. Contas and FormasPagamento receive only active records.
        /// </summary>
        private async Task<MovimentacaoCtrcDto> PreencherDto(MovimentacaoCtrcDto dto, string idEmpresa)
        {
            return await Task.Factory.StartNew(() =>
            {
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);
                // A missing configuration, Financeiro section or default reference collapses to an
                // empty string, and the exception below is then thrown.
                var codPlanoContaPadrao = configuracao?.Financeiro?.PlanoContaEntradaPadrao?.Referencia ?? string.Empty;
                if (string.IsNullOrWhiteSpace(codPlanoContaPadrao))
                {
                    throw new Exception("Defina um plano de conta padrão");
                }

                var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(codPlanoContaPadrao).Obter(codPlanoContaPadrao);

                // The centro de custo default is checked only after the plano de conta default has
                // been found, so a company missing both sees the plano de conta message first.
                var codCentroCPadrao = configuracao?.Financeiro?.CentroCustoEntradaPadrao?.Referencia ?? string.Empty;
                if (string.IsNullOrWhiteSpace(codCentroCPadrao))
                {
                    throw new Exception("Defina um centro de custo padrão");
                }

                var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(codCentroCPadrao).Obter(codCentroCPadrao);

                var formaPagamentos = _formaPagamentoRepositoryRead.Find(EntitySpecification<FormaPagamento>.Ativo());
                var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo());

                dto.Contas = ContaProjection.ProjectedAsCollectionDto(contas);
                dto.PlanoConta = PlanoContaProjection.ProjectedAsDto(planoConta);
                dto.FormasPagamento = FormaPagamentoProjection.ProjectedAsCollectionDto(formaPagamentos);
                dto.CentroCusto = CentroCustoProjection.ProjectedAsDto(centroCusto);

                // Only document models implementing IModeloCtrc are offered as model options.
                dto.OpcoesModelo = ModeloDocumentoFiscalProjection.ProjectedAsCollectionDto(ModelosDocumentoFiscal.Dados.Where(x => x.Is<IModeloCtrc>()));

                // Every freight modality in ModalidadesFrete.Dados is offered, projected to code
                // and description.
                dto.OpcoesModalidadeFrete = CodigoDescricaoProjection.ProjectedAsCollectionDto(ModalidadesFrete.Dados);

                return dto;
            });
        }

        #region Cancelamento

        /// <summary>
        /// The installments are read from the installment store using the ids of the CTRC's
        /// embedded installments. They are wrapped in a PagamentoRecebimento built as a payment,
        /// cancelled and written back. Then the CTRC is flagged, cancelled and updated, and the
        /// returned DTO gets the form options from PreencherDto.
        /// </summary>
        public async Task<MovimentacaoCtrcDto> Cancelar(string ctrcReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var ctrc = _movimentacaoCtrcRepositoryRead.GetOneBy(x => x.Id, ctrcReferencia.TryParseReferencia());
            var parcelasPagas = _parcelaPagamentoRepositoryRead.GetIn(parcela => parcela.Id, ctrc.PagamentoRecebimento.Parcelas.Select(parcela => parcela.Id));
            var pagamento = FluentFactory<PagamentoRecebimentoFactory>.Init().SetarParcelas(parcelasPagas).SetarIsPagamento(true).Criar();

            pagamento.CancelarParcelas(usuarioIdentity.NomeUsuario);
            _parcelaPagamentoRepositoryWrite.Update(pagamento.Parcelas.OfType<ParcelaPagamento>());
            // Adicionar's duplicate check skips records with this flag set, so after this the same
            // number, series and emitter can be registered again.
            ctrc.Cancelado = true;
            ctrc.Cancelar(usuarioIdentity.NomeUsuario);
            RepositoryWrite.Update(ctrc);
            var dto = MovimentacaoCtrcProjection.ProjectedAsDto(ctrc);
            await PreencherDto(dto, usuarioIdentity.IdEmpresa);
            return dto;
        }

        #endregion
    }
}
