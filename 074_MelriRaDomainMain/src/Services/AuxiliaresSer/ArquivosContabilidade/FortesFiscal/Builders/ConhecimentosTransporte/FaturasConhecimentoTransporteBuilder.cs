/*
 * Holds one lazily created shared instance of a builder whose Build returns an Ftc. Callers can
 * only reach it through GetInstance, because the constructor is private.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ConhecimentosTransporte
{
	public class FaturasConhecimentoTransporteBuilder
	{
		#region Propriedades

		private static FaturasConhecimentoTransporteBuilder _instance;

		#endregion

		#region Construtores

		private FaturasConhecimentoTransporteBuilder()
		{
		}

		#endregion

		#region Métodos

		public static FaturasConhecimentoTransporteBuilder GetInstance()
		{
			// The instance is created on the first call, and every later call returns that same
			// object.
			return _instance ?? (_instance = new FaturasConhecimentoTransporteBuilder());
		}

		public virtual Ftc Build()
		{
			return null;
		}

		#endregion
	}
}
