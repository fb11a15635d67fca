/*
 * Exposes WCF operations for hospitalizations: adding and updating them, paged searches, DTO
 * preparation, queries by animal or in progress, prescriptions, items, report data and an edit
 * marker. Each call builds a new instance holding the application service and the caller identity.
 * Every method only forwards to the application service, passing the whole identity, only its
 * IdEmpresa, or nothing at all. Only some operations carry a PermissaoAttribute on the Internacao
 * module, with the Inserir, Alterar or Pesquisar right. Records are selected by string references
 * rather than numeric ids.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class InternacaoModuleService : IInternacaoModuleService
    {
        private readonly IInternacaoAppService _internacaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public InternacaoModuleService(IInternacaoAppService internacaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _internacaoAppService = internacaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #region Metodos ICrud
        /// <summary>
        /// Calls Atualizar with the identity after the DTO. The value returned is the DTO produced
        /// by the application service, not the one received.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Internacao, Direito = (int)Acoes.Alterar)]
        public async Task<InternacaoDto> AtualizarAsync(InternacaoDto dto)
        {
            return await _internacaoAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// ServiceKnownType registers PaginaEntityDto with the data-contract serializer for this
        /// operation, so it can be serialized where it appears through a base or object type. The
        /// identity is passed first, ahead of informacao, pagina and tamanho, which is a different
        /// order from this method's parameters.
        /// </summary>
        [ServiceKnownType(typeof(PaginaEntityDto))]
        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Internacao, Direito = (int)Acoes.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _internacaoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Internacao, Direito = (int)Acoes.Inserir)]
        public async Task<InternacaoDto> AdicionarAsync(InternacaoDto dto)
        {
            // Mirrors AtualizarAsync but demands the Inserir right and calls Adicionar.
            return await _internacaoAppService.Adicionar(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Internacao, Direito = (int)Acoes.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            // Same argument order as the active search, with the identity first. This operation
            // has no ServiceKnownType of its own.
            return await _internacaoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }
        #endregion

        #region Metodos IReferencia
        public async Task<InternacaoDto> ObterDtoAsync()
        {
            // No permission attribute and no identity. The application service builds the DTO
            // without any caller data.
            return await _internacaoAppService.ObterDto();
        }

        public async Task<InternacaoDto> AtualizarDtoAsync(InternacaoDto dto)
        {
            // Despite its name, this calls PreencherDto, not Atualizar. It is therefore a separate
            // path from AtualizarAsync and needs no Alterar right.
            return await _internacaoAppService.PreencherDto(dto);
        }
        #endregion

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Internacao, Direito = (int)Acoes.Pesquisar)]
        public async Task<IEnumerable<InternacaoDto>> ObterInternacoesEmAndamento(PesquisaDto pesquisa, bool mostrarObitosEAltas)
        {
            // Only the company id is taken from the identity. The boolean decides whether deaths
            // and discharges are included alongside ongoing stays.
            return await _internacaoAppService.ObterInternacoesEmAndamento(pesquisa, mostrarObitosEAltas, _usuarioIdentity.IdEmpresa);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Internacao, Direito = (int)Acoes.Pesquisar)]
        public IEnumerable<PrescricaoMedicaDto> ObterPrescricoesMedicasPorInternacoesId(string internacaoReferencia)
        {
            // Synchronous. Only the reference string is passed, with no company id, so this layer
            // does not scope prescriptions to the caller's company.
            return _internacaoAppService.ObterPrescricoesMedicasPorInternacoesId(internacaoReferencia);
        }

        public async Task<IEnumerable<InternacaoDto>> ObterInternacoesPorAnimal(string animalReferencia)
        {
            // Scoped by the caller's company id. There is no permission attribute on this
            // operation.
            return await _internacaoAppService.ObterInternacoesPorAnimal(animalReferencia, _usuarioIdentity.IdEmpresa);
        }

        public IEnumerable<ItemDto> ObterItensInternacao(string internacaoReferencia)
        {
            // Synchronous, scoped by company id, and without a permission attribute.
            return _internacaoAppService.ObterItensInternacao(internacaoReferencia, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<InternacaoRelatorioDto>> ObterInternacoesRelatorio(System.DateTime dataInicial, System.DateTime dataFinal, string animalReferencia, bool exibirObitosAltas)
        {
            // No identity or company id is passed, so the report data is not scoped to the caller
            // in this layer. The exibirObitosAltas flag is forwarded with the date range and
            // animal reference.
            return await _internacaoAppService.ObterInternacoesRelatorio(dataInicial, dataFinal, animalReferencia, exibirObitosAltas);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Internacao, Direito = (int)Acoes.Alterar)]
        public async Task<InternacaoDto> SalvarInternacao(InternacaoDto internacao, IEnumerable<ItemDto> itens)
        {
            // The items travel in the same request as the hospitalization, and the identity sits
            // between them in the application-service call, so one call receives the header,
            // caller and item list together.
            return await _internacaoAppService.SalvarInternacao(internacao, _usuarioIdentity, itens);
        }

        public void SetarInternacaoEdicao(string internacaoReferencia)
        {
            // Void, with no identity and no permission attribute. Only the reference string
            // reaches the application service.
            _internacaoAppService.SetarInternacaoEdicao(internacaoReferencia);
        }
    }
}
