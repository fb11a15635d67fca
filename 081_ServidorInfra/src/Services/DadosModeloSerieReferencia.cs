/*
 * Holds a model, a series and an installment reference as one value, filled either through the
 * three-argument constructor or fluently from Criar through the Com methods.
 */
namespace Servidor.Infra.Services
{
	public class DadosModeloSerieReferencia
	{
		public string Modelo { get; set; }
		public string Serie { get; set; }
		public long ReferenciaParcela { get; set; }

		public DadosModeloSerieReferencia()
		{
		}

		public DadosModeloSerieReferencia(
			string modelo,
			string serie,
			long referenciaParcela)
		{
			Modelo = modelo;
			Serie = serie;
			ReferenciaParcela = referenciaParcela;
		}

		public static DadosModeloSerieReferencia Criar()
		{
			return new DadosModeloSerieReferencia();
		}

		/// <summary>
		/// Each Com method sets the field on this instance and then returns a new copy from Build,
		/// so further Com calls on the returned object leave the earlier one unchanged.
		/// </summary>
		public DadosModeloSerieReferencia ComModelo(string modelo)
		{
			Modelo = modelo;
			return Build();
		}

		public DadosModeloSerieReferencia ComSerie(string serie)
		{
			Serie = serie;
			return Build();
		}

		public DadosModeloSerieReferencia ComReferenciaMovimentacao(long referenciaParcela)
		{
			ReferenciaParcela = referenciaParcela;
			return Build();
		}

		public DadosModeloSerieReferencia Build()
		{
			return new DadosModeloSerieReferencia(Modelo, Serie, ReferenciaParcela);
		}
	}
}
