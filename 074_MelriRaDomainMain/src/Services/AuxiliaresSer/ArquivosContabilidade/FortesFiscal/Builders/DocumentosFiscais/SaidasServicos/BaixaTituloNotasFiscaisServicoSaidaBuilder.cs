/*
 * Keeps one lazily created shared builder, so every GetInstance caller gets the same object; Build
 * needs no prior setup and returns the Bds produced by Bds.Criar each time.
 */
#region [ USING ]
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;
#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
	public class BaixaTituloNotasFiscaisServicoSaidaBuilder
	{
		private static BaixaTituloNotasFiscaisServicoSaidaBuilder BuilderInternal;

		private BaixaTituloNotasFiscaisServicoSaidaBuilder()
		{
		}

		public static BaixaTituloNotasFiscaisServicoSaidaBuilder GetInstance() => BuilderInternal ?? (BuilderInternal = new BaixaTituloNotasFiscaisServicoSaidaBuilder());

		public virtual Bds Build() => Bds.Criar();
	}
}
