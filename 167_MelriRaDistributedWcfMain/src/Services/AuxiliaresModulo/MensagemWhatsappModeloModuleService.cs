/*
 * Provides the WCF operations for WhatsApp message templates: add, update, look up by reference,
 * and paged searches over active and inactive entries. It implements several generic contracts so
 * that shared client code can call it through ICrudService, IHybridService and the
 * single-operation interfaces. Every method forwards its arguments to one injected application
 * service and returns that service's awaited result. No user identity is injected or passed.
 * Permission demands all use Modulo 154, with Direito 1 for reads, 2 for adding and 3 for
 * updating.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Main.AppServices.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Exibicao.AuxiliaresModulo;
using MelriRa.Application.Main.Factory.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class MensagemWhatsappModeloModuleService : IMensagemWhatsappModeloModuleService,
                                                 ICrudService<MensagemWhatsappModeloDto>,
                                                 IHybridService<MensagemWhatsappModeloDto>,
                                                 IPesquisarAtivos,
                                                 IAtualizar<MensagemWhatsappModeloDto>,
                                                 IPesquisarInativos,
                                                 IAdicionar<MensagemWhatsappModeloDto>
    {

        /// <summary>
        /// The only dependency. It is set once in the constructor and, under PerCall instancing,
        /// belongs to a single request.
        /// </summary>
        private readonly IMensagemWhatsappModeloAppService _mensagemWhatsappModeloAppService;
        public MensagemWhatsappModeloModuleService(
            IMensagemWhatsappModeloAppService mensagemWhatsappModeloAppService
            )
        {
            _mensagemWhatsappModeloAppService = mensagemWhatsappModeloAppService;
        }

        /// <summary>
        /// Direito 3 sets update apart from adding (2) and reading (1). The DTO goes through
        /// unchanged, and the updated DTO comes back.
        /// </summary>
        [Permissao(Action = System.Security.Permissions.SecurityAction.Demand, Modulo = 154, Direito = 3)]
        public async Task<MensagemWhatsappModeloDto> AtualizarAsync(MensagemWhatsappModeloDto dto)
        {
            return await _mensagemWhatsappModeloAppService.Atualizar(dto);
        }

        /// <summary>
        /// informacao, pagina and tamanho go through unchanged, including their short values.
        /// Paging limits and how informacao is matched are left to the application service. The
        /// PaginaEntityDto comes back as built.
        /// </summary>
        [Permissao(Action = System.Security.Permissions.SecurityAction.Demand, Modulo = 154, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _mensagemWhatsappModeloAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Needs Direito 2, which differs from the update right. The DTO returned is the one the
        /// application service produces after adding.
        /// </summary>
        [Permissao(Action = System.Security.Permissions.SecurityAction.Demand, Modulo = 154, Direito = 2)]
        public async Task<MensagemWhatsappModeloDto> AdicionarAsync(MensagemWhatsappModeloDto dto)
        {
            return await _mensagemWhatsappModeloAppService.Adicionar(dto);
        }

        /// <summary>
        /// Declared with the same read right as the searches. The reference string is not validated
        /// here.
        /// </summary>
        [Permissao(Action = System.Security.Permissions.SecurityAction.Demand, Modulo = 154, Direito = 1)]
        public async Task<MensagemWhatsappModeloDto> ObterPorReferencia(string referencia)
        {
            return await _mensagemWhatsappModeloAppService.ObterPorReferencia(referencia);
        }

        /// <summary>
        /// Mirrors PesquisarAtivosAsync with the same Direito 1 demand and arguments, but calls the
        /// inactive search on the application service.
        /// </summary>
        [Permissao(Action = System.Security.Permissions.SecurityAction.Demand, Modulo = 154, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _mensagemWhatsappModeloAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
