/*
 * Holds NF-e identification choices as enums: payment form, destination, DANFE print type,
 * consumer and buyer presence indicators, recipient IE indicator and emission type, plus a
 * substitute-taxpayer IE as text.
 */
using System.Collections.Generic;

using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
	public class MovimentacaoIdentificacaoNfe
	{
		public int Id { get; set; }
		public IndicadorFormaPagamento IndicadorFormaPagamento { get; set; }
		public IndicadorLocalDestinoOperacao IndicadorLocalDestinoOperacao { get; set; }
		public ImpressaoDanfe TipoImpressaoDanfe { get; set; }
		public IndicadorOperacaoConsumidor IndicadorOperacaoConsumidor { get; set; }
		public IndicadorPresencaComprador IndicadorPresencaComprador { get; set; }
		public string IeSubstitutoTributario { get; set; }
		public IndicadorIeDestinatario IndicadorIeDestinatario { get; set; }
		public TipoEmissaoNfe TipoEmissao { get; set; }

		/// <summary>
		/// List of people tied to NF-e download; it is null until assigned.
		/// </summary>
		public IList<MovimentacaoPessoaDownloadNfe> MovimentacoesPessoaDownloadNfe { get; set; }

		/// <summary>
		/// A plain bool, so it is false unless a caller sets it.
		/// </summary>
		public bool GerarGrupoIcmsInterestadual { get; set; }
	}
}
