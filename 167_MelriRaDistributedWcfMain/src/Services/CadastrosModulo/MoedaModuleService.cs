/*
 * Exposes currency registry operations as a WCF service by forwarding each call to the injected
 * IMoedaAppService and returning its result unchanged. The service behavior creates a new instance
 * per call, so the injected field is the only state and nothing carries over between requests.
 * Search operations take a text filter plus page number and page size as short values and pass
 * them through as given.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Moedas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class MoedaModuleService : Contracts.CadastrosModulo.IMoedaModuleService
    {
        /// <summary>
        /// Set once by the constructor; every operation delegates to it and adds no checks of its
        /// own.
        /// </summary>
        private readonly IMoedaAppService _moedaAppService;

        public MoedaModuleService(IMoedaAppService moedaAppService)
        {
            _moedaAppService = moedaAppService;
        }

        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _moedaAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        public async Task<MoedaDto> AtualizarAsync(MoedaDto dto)
        {
            return await _moedaAppService.Atualizar(dto);
        }

        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _moedaAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        public async Task<MoedaDto> AdicionarAsync(MoedaDto dto)
        {
            return await _moedaAppService.Adicionar(dto);
        }

        /// <summary>
        /// This is the one synchronous operation here, and it takes no paging arguments, so the
        /// reply holds whatever sequence the app service returns.
        /// </summary>
        public IEnumerable<MoedaDto> ObterAtivos()
        {
            return _moedaAppService.ObterAtivos();
        }
    }
}
