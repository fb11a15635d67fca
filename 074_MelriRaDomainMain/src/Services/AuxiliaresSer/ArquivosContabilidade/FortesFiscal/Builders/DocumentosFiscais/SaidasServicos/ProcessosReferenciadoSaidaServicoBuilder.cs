/*
 * Exposes one shared builder whose Build returns whatever Pss.Criar produces.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
	public class ProcessosReferenciadoSaidaServicoBuilder
	{
		/// <summary>
		/// Stays null until the first GetInstance call creates it.
		/// </summary>
		private static ProcessosReferenciadoSaidaServicoBuilder _instance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ProcessosReferenciadoSaidaServicoBuilder()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ProcessosReferenciadoSaidaServicoBuilder GetInstance()
		{
			// Created on first use; later calls return the same object.
			return _instance ?? (_instance = new ProcessosReferenciadoSaidaServicoBuilder());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pss Build()
		{
			// No inputs are passed, so the result depends only on Pss.Criar.
			return Pss.Criar();
		}
	}
}
