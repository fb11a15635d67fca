/*
 * Exposes a single PIS/COFINS entry relation over WCF, with one operation that reads it and one
 * that saves it, both passing straight to the application service. Reading requires the Pesquisar
 * right on the RelacaoPisCofinsEntrada module and saving requires Atualizar. There is no separate
 * add operation.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.EntradasModulo;
using MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RelacaoPisCofinsEntradaModuleService : IRelacaoPisCofinsEntradaModuleService
    {
        private readonly IRelacaoPisCofinsEntradaAppService _relacaoPisCofinsEntradaAppService;

        public RelacaoPisCofinsEntradaModuleService(IRelacaoPisCofinsEntradaAppService relacaoPisCofinsEntradaAppService)
        {
            _relacaoPisCofinsEntradaAppService = relacaoPisCofinsEntradaAppService;
        }

        /// <summary>
        /// Synchronous and parameterless: the app service decides which relation to return.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.RelacaoPisCofinsEntrada, Direito = (byte)EDireito.Pesquisar)]
        public RelacaoPisCofinsEntradaDto ObterRelacaoPisCofinsEntrada()
        {
            return _relacaoPisCofinsEntradaAppService.ObterRelacaoPisCofinsEntrada();
        }

        /// <summary>
        /// Saving is guarded by Atualizar rather than Incluir.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.RelacaoPisCofinsEntrada, Direito = (byte)EDireito.Atualizar)]
        public async Task<RelacaoPisCofinsEntradaDto> SalvarAsync(RelacaoPisCofinsEntradaDto dto)
        {
            return await _relacaoPisCofinsEntradaAppService.Salvar(dto);
        }
    }
}
