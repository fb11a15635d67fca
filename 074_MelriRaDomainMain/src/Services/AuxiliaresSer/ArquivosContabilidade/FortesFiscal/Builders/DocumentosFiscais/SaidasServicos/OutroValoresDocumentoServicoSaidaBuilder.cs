/*
 * Exposes one shared builder whose Build yields an empty sequence of other-values records for a
 * service output document.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
	public class OutroValoresDocumentoServicoSaidaBuilder
	{
		/// <summary>
		/// Stays null until the first GetInstance call.
		/// </summary>
		private static OutroValoresDocumentoServicoSaidaBuilder _instance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private OutroValoresDocumentoServicoSaidaBuilder()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static OutroValoresDocumentoServicoSaidaBuilder GetInstance()
		{
			// Creates the instance once, then returns that same object.
			return _instance ?? (_instance = new OutroValoresDocumentoServicoSaidaBuilder());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IEnumerable<Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos.Ovd> Build()
		{
			// Empty rather than null, so callers may enumerate it directly.
			return Enumerable.Empty<Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos.Ovd>();
		}
	}
}
