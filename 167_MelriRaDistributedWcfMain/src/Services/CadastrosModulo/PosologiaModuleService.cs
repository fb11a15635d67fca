/*
 * Exposes the posologia register over WCF by forwarding each operation to the injected application
 * service and returning its result unchanged. With PerCall instancing every request gets a fresh
 * instance, so the single field is filled by the constructor for that one request and is not
 * shared between callers. Most operations declare a Permissao Demand naming the Posologia module
 * and the right they need, while the error handler and Protected attributes sit on the class and
 * cover every operation.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Posologia;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using SI = System.Security.Permissions.SecurityAction;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(
    InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PosologiaModuleService : IPosologiaModuleService
    {
        private readonly IPosologiaAppService _posologiaAppService;

        public PosologiaModuleService(IPosologiaAppService posologiaAppService)
        {
            _posologiaAppService = posologiaAppService;
        }

        /// <summary>
        /// Guarded by the Adicionar right; the DTO returned is whatever the application service
        /// gives back after adding.
        /// </summary>
        [Permissao(SI.Demand, Modulo = (short)Modulos.Posologia, Direito = (short)TipoPermissaoEnum.Adicionar)]
        public async Task<PosologiaDto> AdicionarAsync(PosologiaDto doseDto)
        {
            return await _posologiaAppService.Adicionar(doseDto);
        }

        /// <summary>
        /// pagina and tamanho are short, so no request can ask for a page number or page size above
        /// 32767.
        /// </summary>
        [Permissao(SI.Demand, Modulo = (short)Modulos.Posologia, Direito = (short)TipoPermissaoEnum.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _posologiaAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.Posologia, Direito = (short)TipoPermissaoEnum.Atualizar)]
        public async Task<PosologiaDto> AtualizarAsync(PosologiaDto dto)
        {
            return await _posologiaAppService.Atualizar(dto);
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.Posologia, Direito = (short)TipoPermissaoEnum.Consultar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _posologiaAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Goes through the same Atualizar call as AtualizarAsync, under the same Atualizar right,
        /// so the two operations behave identically here.
        /// </summary>
        [Permissao(SI.Demand, Modulo = (short)Modulos.Posologia, Direito = (short)TipoPermissaoEnum.Atualizar)]
        public async Task<PosologiaDto> AtualizarDtoAsync(PosologiaDto dto)
        {
            return await _posologiaAppService.Atualizar(dto);
        }

        /// <summary>
        /// Fetching a DTO this way is gated by the Adicionar right rather than Consultar.
        /// </summary>
        [Permissao(SI.Demand, Modulo = (short)Modulos.Posologia, Direito = (short)TipoPermissaoEnum.Adicionar)]
        public async Task<PosologiaDto> ObterDtoAsync()
        {
            return await _posologiaAppService.ObterDto();
        }

        /// <summary>
        /// Synchronous and without a Permissao attribute of its own, so only the class-level
        /// attributes apply to it.
        /// </summary>
        public PosologiaDto ObterPosologia(string referencia)
        {
            return _posologiaAppService.ObterPosologia(referencia);
        }
    }
}
