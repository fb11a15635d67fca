/*
 * WCF service for the accounting panel. It searches items by inclusion date range, flags items as
 * not synchronised by reference, and records and lists a file history. Every operation demands
 * module 128, right 1, and forwards to IGestaoPainelContabilAppService. All operations except
 * SetarNaoSincronizado also pass the caller's identity.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GestaoPainelContabilModuleService :
        IGestaoPainelContabilModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGestaoPainelContabilAppService _gestaoPainelContabilAppService;

        public GestaoPainelContabilModuleService(IUsuarioIdentity usuarioIdentity,
            IGestaoPainelContabilAppService gestaoPainelContabilAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _gestaoPainelContabilAppService = gestaoPainelContabilAppService;
        }

        /// <summary>
        /// Both dates are forwarded as received, so range checks and whether the end date is
        /// inclusive are left to the app service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 128, Direito = 1)]
        public async Task<IEnumerable<ObjetoZenrizoContabilDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            return await _gestaoPainelContabilAppService.PesquisarPorDataInclusao(dataInicial, dataFinal, _usuarioIdentity);
        }

        /// <summary>
        /// Only the references are sent, with no identity, so at this layer the marking depends on
        /// the references alone.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 128, Direito = 1)]
        public void SetarNaoSincronizado(IEnumerable<string> referencias)
        {
            _gestaoPainelContabilAppService.SetarNaoSincronizado(referencias);
        }

        /// <summary>
        /// The method returns no task, so WCF sees the operation as finished when the method
        /// returns rather than when the awaited save completes.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 128, Direito = 1)]
        public async void SalvarHistoricoArquivo(ArquivoZenrizoContabilDto arquivoZenrizoContabilDto)
        {
            await _gestaoPainelContabilAppService.SalvarHistoricoArquivo(arquivoZenrizoContabilDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 128, Direito = 1)]
        public async Task<IEnumerable<ArquivoZenrizoContabilDto>> ObterHistoricoArquivos()
        {
            // Lists the history that SalvarHistoricoArquivo records, passing the caller's identity
            // in the same way.
            return await _gestaoPainelContabilAppService.ObterHistoricoArquivos(_usuarioIdentity);
        }
    }
}
