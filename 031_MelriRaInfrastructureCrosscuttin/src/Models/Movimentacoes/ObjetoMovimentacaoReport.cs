/*
 * Builds report data for one item from six values (Descricao, PlacaSerial, Defeito, Diagnostico,
 * ComGarantia, DataGarantia) by fluent chaining. Criar starts an empty instance. Each Com method
 * writes its value onto the instance it is called on, then Build returns a new instance holding
 * all six current values. Because each step copies the values seen so far, a chain accumulates
 * them.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes
{
	public class ObjetoMovimentacaoReport
	{
		private ObjetoMovimentacaoReport() { }
		/// <summary>
		/// Called only by Build, so every copy starts with the full state of its source.
		/// </summary>
		private ObjetoMovimentacaoReport(string descricao,
										 string placaserial,
										 string defeito,
										 string diagnostico,
										 bool comgarantia,
										 DateTime datagarantia)
		{
			Descricao = descricao;
			PlacaSerial = placaserial;
			Defeito = defeito;
			Diagnostico = diagnostico;
			ComGarantia = comgarantia;
			DataGarantia = datagarantia; 
		}
		public string Descricao { get; protected set; }
		public string PlacaSerial { get; protected set; }
		public string Defeito { get; protected set; }
		public string Diagnostico { get; protected set; }
		public bool ComGarantia { get; protected set; }
		public DateTime DataGarantia { get; protected set; }

		protected ObjetoMovimentacaoReport Build() =>
			new ObjetoMovimentacaoReport(Descricao, PlacaSerial, Defeito, Diagnostico, ComGarantia, DataGarantia);

		/// <summary>
		/// Until set, the strings are null, ComGarantia is false and DataGarantia is
		/// default(DateTime).
		/// </summary>
		public static ObjetoMovimentacaoReport Criar() => new ObjetoMovimentacaoReport();

		/// <summary>
		/// The instance this is called on also keeps the new Descricao, not only the returned copy.
		/// </summary>
		public ObjetoMovimentacaoReport ComDescricao(string descricao)
		{
			Descricao = descricao;
			return Build();
		}

		public ObjetoMovimentacaoReport ComPlacaSerial(string placaserial)
		{
			PlacaSerial = placaserial;
			return Build();
		}

		public ObjetoMovimentacaoReport ComDefeito(string defeito)
		{
			Defeito = defeito;
			return Build();
		}
		public ObjetoMovimentacaoReport ComDiagnostico(string diagnostico)
		{
			Diagnostico = diagnostico;
			return Build();
		}
		public ObjetoMovimentacaoReport ComComGarantia(bool comgarantia)
		{
			ComGarantia = comgarantia;
			return Build();
		}
		public ObjetoMovimentacaoReport ComDataGarantia(DateTime datagarantia)
		{
			DataGarantia = datagarantia;
			return Build();
		}
	}
}
