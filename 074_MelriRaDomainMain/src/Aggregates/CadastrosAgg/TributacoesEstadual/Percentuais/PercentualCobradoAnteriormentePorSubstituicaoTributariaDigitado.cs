/*
 * Starts each new instance with BaseCalculoStRetido and ValorIcmsStRetido at zero; every other
 * member comes from the base class.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
	public class PercentualCobradoAnteriormentePorSubstituicaoTributariaDigitado : PercentualCobradoAnteriormentePorSubstituicaoTributaria
	{
		public PercentualCobradoAnteriormentePorSubstituicaoTributariaDigitado()
		{
			BaseCalculoStRetido = 0.00m;
			ValorIcmsStRetido = 0.00m;
		}
	}
}
