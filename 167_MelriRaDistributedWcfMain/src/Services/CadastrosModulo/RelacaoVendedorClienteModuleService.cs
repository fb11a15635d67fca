/*
 * Exposes RelacaoVendedorCliente operations as a WCF service, with each operation forwarding its
 * arguments to IRelacaoVendedorClienteAppService and returning that service's result unchanged.
 * The class implements the update, active/inactive search and reference-update contracts, which
 * the aliases below close over RelacaoVendedorClienteDto. A new instance is built for each call,
 * so the injected application service is the only state and lives for a single request.
 */
using System;
using System.Security.Permissions;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using IAtualizar = MelriRa.Distributed.Wcf.Main.Contracts.IAtualizar<MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente.RelacaoVendedorClienteDto>;
using IReferenciaAtualizarService = MelriRa.Distributed.Wcf.Main.Contracts.IReferenciaAtualizarService<MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente.RelacaoVendedorClienteDto>;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// With PerCall, each request gets its own instance, so Multiple concurrency never has two
    /// calls sharing this object or its field.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class RelacaoVendedorClienteModuleService : IRelacaoVendedorClienteModuleService, IAtualizar, IPesquisarAtivos, IPesquisarInativos, IReferenciaAtualizarService
    {
        private readonly IRelacaoVendedorClienteAppService _relacaoVendedorClienteAppService;

        public RelacaoVendedorClienteModuleService(IRelacaoVendedorClienteAppService relacaoVendedorClienteAppService)
        {
            _relacaoVendedorClienteAppService = relacaoVendedorClienteAppService;
        }

        /// <summary>
        /// The update and the DTO fill in AtualizarDtoAsync both demand Modulo 23 with Direito 3,
        /// while the two searches demand Direito 1.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 23, Direito = 3)]
        public async Task<RelacaoVendedorClienteDto> AtualizarAsync(RelacaoVendedorClienteDto relacaoVendedorClienteDto)
        {
            return await _relacaoVendedorClienteAppService.Atualizar(relacaoVendedorClienteDto);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 23, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(String informacao, Int16 pagina, Int16 tamanho)
        {
            // pagina and tamanho are Int16, so neither can exceed 32767 when it reaches the
            // application service. informacao is passed on as given, whether null or empty.
            return await _relacaoVendedorClienteAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 23, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(String informacao, Int16 pagina, Int16 tamanho)
        {
            return await _relacaoVendedorClienteAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 23, Direito = 3)]
        public async Task<RelacaoVendedorClienteDto> AtualizarDtoAsync(RelacaoVendedorClienteDto dto)
        {
            // Although the name and permission match the update, this forwards to PreencherDto
            // rather than Atualizar and returns whatever DTO that method produces.
            return await _relacaoVendedorClienteAppService.PreencherDto(dto);
        }
    }
}
