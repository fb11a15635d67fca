/*
 * Exposes segmentation types over WCF: searches of active and inactive records, update and add,
 * each forwarded without checks to the injected ITipoSegmentacaoAppService. A fresh instance
 * serves each request, and none of the methods has a Permissao demand, unlike the species service.
 * The methods share no state beyond the readonly app service field, so callers may invoke them in
 * any order.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TipoSegmentacaoModuleService : ITipoSegmentacaoModuleService
    {
        private readonly ITipoSegmentacaoAppService _tipoSegmentacaoAppService;

        public TipoSegmentacaoModuleService(ITipoSegmentacaoAppService tipoSegmentacaoAppService)
        {
            _tipoSegmentacaoAppService = tipoSegmentacaoAppService;
        }

        #region IPesquisarAtivos


        /// <summary>
        /// The informacao, pagina and tamanho arguments pass through unvalidated, and filtering and
        /// paging are left to PesquisarAtivos.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _tipoSegmentacaoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }
        #endregion

        #region IAtualizar

        /// <summary>
        /// The DTO returned by Atualizar goes back to the caller as is.
        /// </summary>
        public async Task<TipoSegmentacaoDto> AtualizarAsync(TipoSegmentacaoDto dto)
        {
            return await _tipoSegmentacaoAppService.Atualizar(dto);
        }
        #endregion
        #region IPesquisarInativos

        /// <summary>
        /// Mirrors PesquisarAtivosAsync with the same three arguments, but calls the app service's
        /// inactive search.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _tipoSegmentacaoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
        #endregion
        #region IAdicionar

        public async Task<TipoSegmentacaoDto> AdicionarAsync(TipoSegmentacaoDto dto)
        {
            return await _tipoSegmentacaoAppService.Adicionar(dto);
        }
        #endregion
    }
}
