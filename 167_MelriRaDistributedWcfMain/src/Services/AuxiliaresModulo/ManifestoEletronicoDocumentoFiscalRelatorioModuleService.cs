/*
 * Serves the electronic fiscal document manifest report over WCF by running the synchronous
 * application-service query inside a task and returning that task. The client's filters go through
 * unchanged, with the caller's identity appended as the last argument.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
	[ServiceBehavior(
		InstanceContextMode = InstanceContextMode.PerCall, 
		ConcurrencyMode = ConcurrencyMode.Multiple),
	ApplicationErrorHandler,
	Protected]
    public class ManifestoEletronicoDocumentoFiscalRelatorioModuleService : IManifestoEletronicoDocumentoFiscalRelatorioModuleService
	{
		private readonly IUsuarioIdentity _usuarioIdentity;
		private readonly IManifestoEletronicoDocumentoFiscalRelatorioAppService _manifestoEletronicoDocumentoFiscalRelatorioAppService;

        public ManifestoEletronicoDocumentoFiscalRelatorioModuleService(IUsuarioIdentity usuarioIdentity,
			IManifestoEletronicoDocumentoFiscalRelatorioAppService manifestoEletronicoDocumentoFiscalRelatorioAppService)
        {
			_usuarioIdentity = usuarioIdentity;
			_manifestoEletronicoDocumentoFiscalRelatorioAppService = manifestoEletronicoDocumentoFiscalRelatorioAppService;
        }
        /// <summary>
        /// Not async: the StartNew task is returned directly, so an exception from the application
        /// service surfaces when the task is awaited, not when this method is called. StartNew uses
        /// the current task scheduler, which outside another task is the thread pool.
        /// </summary>
        public Task<IEnumerable<ManifestoEletronicoDocumentoFiscalRelatorioDto>> ObterManifestosEletronicosDocumentoFiscalPorPeriodo(DateTime dataInicial, DateTime dataFinal, string documentoCondutor, CodigoDescricaoDto situacao, bool consolidado)
		{
			return Task.Factory.StartNew(() => _manifestoEletronicoDocumentoFiscalRelatorioAppService.ObterManifestosEletronicoDocumentoFiscalPorPeriodo(dataInicial, dataFinal, documentoCondutor, situacao, consolidado, _usuarioIdentity));
		}
    }
}
