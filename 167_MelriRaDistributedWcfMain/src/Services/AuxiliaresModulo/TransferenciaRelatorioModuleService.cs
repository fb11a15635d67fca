/*
 * Exposes a transfer report query as a WCF operation. It forwards the date range, situation,
 * account filters, consolidation flag and the injected user identity to
 * ITransferenciaRelatorioAppService. A new instance is created per call, holding the two
 * dependencies passed to its constructor.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
				ConcurrencyMode = ConcurrencyMode.Multiple)]
	[ApplicationErrorHandler]
	[Protected]
	public class TransferenciaRelatorioModuleService : ITransferenciaRelatorioModuleService
	{
		private readonly ITransferenciaRelatorioAppService _transferenciaRelatorioAppService;
		private readonly IUsuarioIdentity _usuarioIdentity;

		public TransferenciaRelatorioModuleService(ITransferenciaRelatorioAppService transferenciaRelatorioAppService, IUsuarioIdentity usuarioIdentity)
		{
			_transferenciaRelatorioAppService = transferenciaRelatorioAppService;
			_usuarioIdentity = usuarioIdentity;
		}

	    [Permissao(SecurityAction.Demand, Modulo = 86, Direito = 36)]
		public Task<IEnumerable<TransferenciaDto>> ObterListaDeTransferencias(DateTime dataInicial, DateTime dataFinal, int situacao, string contaOrigem, string contaDestino, bool consolidado = false)
		{
			// The application call returns its list synchronously, so StartNew moves it onto a
			// thread-pool thread and the resulting task is returned directly without async/await.
			// consolidado is false when a C# caller omits it.
			return Task.Factory.StartNew(() => _transferenciaRelatorioAppService.ObterListaDeTransferencias(dataInicial, dataFinal, situacao, contaOrigem, contaDestino, _usuarioIdentity, consolidado));
		}
	}
}
