/*
 * Holds one NFP payment record and renders it as a line, built like the other records from Criar
 * plus chained Com* calls that each return a fresh copy from Build. The payment form is not stored
 * directly: three private inputs are kept, and HelperFormaPagamento combines them only when
 * FormaPagamento is read.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor {
	using Helpers;
	using Interfaces;

	public class Nfp : IRegistro {
		private int _codigoEspeciePagamento;
		private bool _debito;
		private int _codigoTipoVale;

		private Nfp() { }

		private Nfp(int codigoEspeciePagamento, bool debito, int codigoTipoVale
			, decimal valor, int adminitradoracartao, string bandeira, string codigoautorizacao) {
			_codigoEspeciePagamento = codigoEspeciePagamento;
			_debito = debito;
			_codigoTipoVale = codigoTipoVale;
			Valor = valor;
			AdminitradoraCartao = adminitradoracartao;
			Bandeira = bandeira;
			CodigoAutorizacao = codigoautorizacao;
		}

		public string Tipo {
			get { return "NFP"; }
		}

		/// <summary>
		/// Recomputed from the three private fields on every read, so the Com* calls that set them
		/// may come in any order before ObterLinha.
		/// </summary>
		public string FormaPagamento { get { return HelperFormaPagamento.ObterCodigoFormaPagamento(_codigoEspeciePagamento, _debito, _codigoTipoVale); } }
		public decimal Valor { get; protected set; }
		public int AdminitradoraCartao { get; protected set; }
		public string Bandeira { get; protected set; }
		public string CodigoAutorizacao { get; protected set; }

		/// <summary>
		/// FormaPagamento and Bandeira are passed 2 and CodigoAutorizacao 20, while
		/// AdminitradoraCartao goes through FormatarInteiro with no size argument.
		/// </summary>
		public string ObterLinha() {
			return Tipo
			       + Formatos.FormatarAlfanumerico(FormaPagamento, 2)
			       + Formatos.FormatarNumerico(Valor, 2)
			       + Formatos.FormatarInteiro(AdminitradoraCartao)
			       + Formatos.FormatarAlfanumerico(Bandeira, 2)
			       + Formatos.FormatarAlfanumerico(CodigoAutorizacao, 20);
		}

		protected Nfp Build() {
			return new Nfp(_codigoEspeciePagamento, _debito, _codigoTipoVale
				, Valor, AdminitradoraCartao, Bandeira, CodigoAutorizacao);
		}

		public static Nfp Criar() {
			return new Nfp();
		}

		public Nfp ComCodigoEspeciePagamento(int codigoEspeciePagamento) {
			_codigoEspeciePagamento = codigoEspeciePagamento;
			return Build();
		}

		public Nfp ComDebito(bool debito) {
			_debito = debito;
			return Build();
		}

		/// <summary>
		/// Sets _codigoTipoVale, one of the three inputs to FormaPagamento; callers must spell the
		/// method with its lowercase c.
		/// </summary>
		public Nfp ComcodigoTipoVale(int codigoTipoVale) {
			_codigoTipoVale = codigoTipoVale;
			return Build();
		}

		public Nfp ComValor(decimal valor) {
			Valor = valor;
			return Build();
		}

		public Nfp ComAdminitradoraCartao(int adminitradoracartao) {
			AdminitradoraCartao = adminitradoracartao;
			return Build();
		}

		public Nfp ComBandeira(string bandeira) {
			Bandeira = bandeira;
			return Build();
		}

		public Nfp ComCodigoAutorizacao(string codigoautorizacao) {
			CodigoAutorizacao = codigoautorizacao;
			return Build();
		}
	}
}
