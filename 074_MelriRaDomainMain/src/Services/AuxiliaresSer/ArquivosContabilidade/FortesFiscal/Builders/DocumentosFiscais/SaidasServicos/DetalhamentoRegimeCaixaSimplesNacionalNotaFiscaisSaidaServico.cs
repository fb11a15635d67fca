/*
 * Follows the shared-instance builder pattern despite lacking the Builder suffix: GetInstance
 * creates one instance on first use and returns it on later calls, and Build returns the Xds from
 * Xds.Criar without setup.
 */
#region [ USING ]
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;
#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
	public class DetalhamentoRegimeCaixaSimplesNacionalNotaFiscaisSaidaServico
	{
		private static DetalhamentoRegimeCaixaSimplesNacionalNotaFiscaisSaidaServico BuilderInternal;

		private DetalhamentoRegimeCaixaSimplesNacionalNotaFiscaisSaidaServico()
		{
		}

		public static DetalhamentoRegimeCaixaSimplesNacionalNotaFiscaisSaidaServico GetInstance() => BuilderInternal ?? (BuilderInternal = new DetalhamentoRegimeCaixaSimplesNacionalNotaFiscaisSaidaServico());

		public virtual Xds Build() => Xds.Criar();
	}
}
