/*
 * Hands out one shared builder, created on the first GetInstance call and returned on every later
 * call; Build needs no input and returns the Rds made by Rds.Criar.
 */
#region [ USING ]
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;
#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
	public class ApuracaoRegimeCaixaLucroPresumidoBuilder
	{
		private static ApuracaoRegimeCaixaLucroPresumidoBuilder BuilderInternal;

		private ApuracaoRegimeCaixaLucroPresumidoBuilder()
		{
		}

		public static ApuracaoRegimeCaixaLucroPresumidoBuilder GetInstance() => BuilderInternal ?? (BuilderInternal = new ApuracaoRegimeCaixaLucroPresumidoBuilder());

		public virtual Rds Build() => Rds.Criar();
	}
}
