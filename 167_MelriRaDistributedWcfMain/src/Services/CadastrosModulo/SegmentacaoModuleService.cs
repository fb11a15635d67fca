/*
 * Exposes segment records over WCF as a thin pass-through to the injected ISegmentacaoAppService,
 * with a fresh instance for each request. Unlike the species service, neither operation has a
 * Permissao attribute, so only the class-level attributes apply to it.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class SegmentacaoModuleService : ISegmentacaoModuleService
    {
        private readonly ISegmentacaoAppService _segmentacaoAppService;

        public SegmentacaoModuleService(ISegmentacaoAppService segmentacaoAppService)
        {
            _segmentacaoAppService = segmentacaoAppService;
        }

        public async Task<SegmentacaoDto> AdicionarAsync(SegmentacaoDto segmentacaoDto)
        {
            return await _segmentacaoAppService.Adicionar(segmentacaoDto);
        }

        /// <summary>
        /// Unlike AdicionarAsync, this operation is synchronous and returns the app service's
        /// sequence directly, with no await.
        /// </summary>
        public IEnumerable<SegmentacaoDto> Obter()
        {
            return _segmentacaoAppService.Obter();
        }
    }
}
