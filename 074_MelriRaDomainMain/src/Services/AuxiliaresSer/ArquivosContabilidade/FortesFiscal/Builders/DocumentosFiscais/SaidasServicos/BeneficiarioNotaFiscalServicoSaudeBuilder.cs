/*
 * Keeps one lazily created shared builder whose Build takes no input and returns an empty Bnf
 * sequence, so callers enumerating the result get zero items rather than null.
 */
#region [ USING ]
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
	public class BeneficiarioNotaFiscalServicoSaudeBuilder
	{
		private static BeneficiarioNotaFiscalServicoSaudeBuilder BuilderInternal;

		private BeneficiarioNotaFiscalServicoSaudeBuilder()
		{
		}

		public static BeneficiarioNotaFiscalServicoSaudeBuilder GetInstance() => BuilderInternal ?? (BuilderInternal = new BeneficiarioNotaFiscalServicoSaudeBuilder());

		/// <summary>
		/// Enumerable.Empty hands back a cached empty sequence, so repeated calls allocate nothing
		/// and never yield entries.
		/// </summary>
		public virtual IEnumerable<Bnf> Build() => Enumerable.Empty<Bnf>();
	}
}
