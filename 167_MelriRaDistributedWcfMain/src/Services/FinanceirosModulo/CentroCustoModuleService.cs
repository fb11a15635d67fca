/*
 * Exposes cost-centre operations as a WCF service that forwards each call to an injected
 * application service and returns its DTOs unchanged. Create, update, lookup by unique code and
 * the active and inactive searches each carry a Permissao demand naming the CentroCusto module and
 * one right: Salvar, Alterar or Acessar. The plain cost-centre listing is synchronous. The service
 * keeps no state beyond that injected dependency.
 */
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.Base;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using static System.Security.Permissions.SecurityAction;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Models.Financeiros;

namespace MelriRa.Distributed.Wcf.Main.Services.FinanceirosModulo
{
    /// <summary>
    /// PerCall gives every incoming call a fresh instance, so this object's field is touched by one
    /// call only, and Multiple concurrency adds no locking needs here.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class CentroCustoModuleService : ICentroCustoModuleService
    {
        private readonly ICentroCustoAppService _centroCustoAppService; 
        public CentroCustoModuleService(ICentroCustoAppService centroCustoAppService)
        { 
            _centroCustoAppService = centroCustoAppService;
        }

        [Permissao(Demand, Modulo = (short)Modulos.CentroCusto, Direito = (short)Direitos.Salvar)]
        public async Task<CentroCustoDto> AdicionarAsync(CentroCustoDto dto)
        {
            return await _centroCustoAppService.Adicionar(dto); 
        }

        [Permissao(Demand, Modulo = (short)Modulos.CentroCusto, Direito = (short)Direitos.Alterar)]
        public async Task<CentroCustoDto> AtualizarAsync(CentroCustoDto dto)
        { 
            return await _centroCustoAppService.Atualizar(dto); 
        }

        /// <summary>
        /// Read operations need only the Acessar right. The code string is passed through as given,
        /// so how null or unknown codes are handled rests with the app service.
        /// </summary>
        [Permissao(Demand, Modulo = (short)Modulos.CentroCusto, Direito = (short)Direitos.Acessar)]
        public async Task<CentroCustoDto> ObterPorCodigoUnicoAsync(string codigoUnico)
        {
            return await _centroCustoAppService.ObterPorCodigoUnico(codigoUnico);
        }

        [Permissao(Demand, Modulo = (short)Modulos.CentroCusto, Direito = (short)Direitos.Acessar)]
        public async Task<IEnumerable<CentroCustoDto>> PesquisarAtivosAsync(string informacao)
        { 
            return await _centroCustoAppService.PesquisarAtivos(informacao); 
        }

        [Permissao(Demand, Modulo = (short)Modulos.CentroCusto, Direito = (short)Direitos.Acessar)]
        public async Task<IEnumerable<CentroCustoDto>> PesquisarInativosAsync(string informacao)
        { 
            return await _centroCustoAppService.PesquisarInativos(informacao); 
        }

        /// <summary>
        /// Unlike the other operations this one is synchronous and returns the enumerable directly
        /// instead of a task.
        /// </summary>
        public IEnumerable<CentroCustoDto> ObterCentrosCusto()
        { 
            return _centroCustoAppService.ObterCentrosCusto(); 
        }
    }
}
