/*
 * Holds one IVC record of tax values and renders it as a line. As with the other records, Criar
 * starts an empty instance, and each Com* call sets one value and returns a new copy from Build.
 * The _simplesNacional flag splits the output: when true, the S/N flags and the two CSOSN fields
 * are filled while Csta and Cstb are empty, and when false it is the reverse. The getters read the
 * flag when ObterLinha runs, so ComSimplesNacional may come anywhere in the chain.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor {
	using Crosscutting.Helper;
	using Interfaces;

	public class Ivc : IRegistro {
		/// <summary>
		/// Defaults to false, so an instance that never calls ComSimplesNacional writes Csta as "0"
		/// and leaves every S/N field empty.
		/// </summary>
		private bool _simplesNacional;
		private bool _substituicaoIcms;
		private bool _substituicaoCofins;
		private bool _substituicaoPisPasep;
		private int _csta;
		private int _cstb;
		private int _codigoSituacaoTributariaCsosn;
		private int _csosn;
		private bool _cofinsMonofasico;
		private bool _pisMonofasico;

		private Ivc() { }

		/// <summary>
		/// simplesNacional comes last here but is assigned first. Build must keep this exact
		/// argument order, because neighbouring arguments of the same type would swap silently.
		/// </summary>
		private Ivc(string uf, int cfop, decimal valor, decimal basecalculoicms, decimal aliquotaicms
			, decimal valoricmsdebitado, decimal isentasicms, bool substituicaoicms, bool substituicaocofins
			, bool substituicaopispasep, int csta, int cstb, int codigosituacaotributariacsosn
			, int csosn, bool cofinsmonofasico, bool pismonofasico, bool simplesNacional) {
			_simplesNacional = simplesNacional;
			Uf = uf;
			Cfop = cfop;
			Valor = valor;
			BaseCalculoIcms = basecalculoicms;
			AliquotaIcms = aliquotaicms;
			ValorIcmsDebitado = valoricmsdebitado;
			IsentasIcms = isentasicms;
			_substituicaoIcms = substituicaoicms;
			_substituicaoCofins = substituicaocofins;
			_substituicaoPisPasep = substituicaopispasep;
			_csta = csta;
			_cstb = cstb;
			_codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
			_csosn = csosn;
			_cofinsMonofasico = cofinsmonofasico;
			_pisMonofasico = pismonofasico;
		}

		public string Tipo {
			get { return "IVC"; }
		}

		public string Uf { get; protected set; }
		public int Cfop { get; protected set; }
		public decimal Valor { get; protected set; }
		public decimal BaseCalculoIcms { get; protected set; }
		public decimal AliquotaIcms { get; protected set; }
		public decimal ValorIcmsDebitado { get; protected set; }
		public decimal IsentasIcms { get; protected set; }
		/// <summary>
		/// Derived on each read and never stored. With Valor 100, BaseCalculoIcms 70 and
		/// IsentasIcms 10 it gives 20; nothing clamps it, so a base plus exempt amount larger than
		/// Valor yields a negative value.
		/// </summary>
		public decimal OutrasIcms { get { return (Valor - BaseCalculoIcms - IsentasIcms); } }
		/// <summary>
		/// The outer test chooses between the flag and empty, and the inner test maps true to "S"
		/// and false to "N"; the other substitution and monofasico properties follow the same rule.
		/// </summary>
		public string SubstituicaoIcms { get { return _simplesNacional ? _substituicaoIcms ? "S" : "N" : string.Empty; } }
		public string SubstituicaoCofins { get { return _simplesNacional ? _substituicaoCofins ? "S" : "N" : string.Empty; } }
		public string SubstituicaoPisPasep { get { return _simplesNacional ? _substituicaoPisPasep ? "S" : "N" : string.Empty; } }
		/// <summary>
		/// Uses plain ToString with no padding, unlike Cstb and Csosn.
		/// </summary>
		public string Csta { get { return _simplesNacional ? string.Empty : _csta.ToString(); } }
		/// <summary>
		/// The 2 given to ToStringLeftZero matches the 2 that ObterLinha passes for this field;
		/// Csosn uses 3 in the same way.
		/// </summary>
		public string Cstb { get { return _simplesNacional ? string.Empty : HelperInteger.ToStringLeftZero(_cstb, 2); } }
		public string CodigoSituacaoTributariaCsosn { get { return _simplesNacional ? _codigoSituacaoTributariaCsosn.ToString() : string.Empty; } }
		public string Csosn { get { return _simplesNacional ? HelperInteger.ToStringLeftZero(_csosn, 3) : string.Empty; } }
		public string CofinsMonofasico { get { return _simplesNacional ? _cofinsMonofasico ? "S" : "N" : string.Empty; } }
		public string PisMonofasico { get { return _simplesNacional ? _pisMonofasico ? "S" : "N" : string.Empty; } }

		/// <summary>
		/// Writes the computed string properties, not the private fields, so the Simples Nacional
		/// split applies here. Cfop goes through FormatarInteiro, while every amount, including the
		/// derived OutrasIcms, uses FormatarNumerico with 2.
		/// </summary>
		public string ObterLinha() {
			return Tipo
			       + Formatos.FormatarAlfanumerico(Uf, 2)
			       + Formatos.FormatarInteiro(Cfop)
			       + Formatos.FormatarNumerico(Valor, 2)
			       + Formatos.FormatarNumerico(BaseCalculoIcms, 2)
			       + Formatos.FormatarNumerico(AliquotaIcms, 2)
			       + Formatos.FormatarNumerico(ValorIcmsDebitado, 2)
			       + Formatos.FormatarNumerico(IsentasIcms, 2)
			       + Formatos.FormatarNumerico(OutrasIcms, 2)
			       + Formatos.FormatarAlfanumerico(SubstituicaoIcms, 1)
			       + Formatos.FormatarAlfanumerico(SubstituicaoCofins, 1)
			       + Formatos.FormatarAlfanumerico(SubstituicaoPisPasep, 1)
			       + Formatos.FormatarAlfanumerico(Csta, 1)
			       + Formatos.FormatarAlfanumerico(Cstb, 2)
			       + Formatos.FormatarAlfanumerico(CodigoSituacaoTributariaCsosn, 1)
			       + Formatos.FormatarAlfanumerico(Csosn, 3)
			       + Formatos.FormatarAlfanumerico(CofinsMonofasico, 1)
			       + Formatos.FormatarAlfanumerico(PisMonofasico, 1);
		}

		/// <summary>
		/// Passes the private fields rather than the string properties, so the raw ints and bools
		/// reach the copy and all formatting stays in the getters.
		/// </summary>
		protected Ivc Build() {
			return new Ivc(Uf, Cfop
				, Valor, BaseCalculoIcms, AliquotaIcms, ValorIcmsDebitado, IsentasIcms, _substituicaoIcms
				, _substituicaoCofins, _substituicaoPisPasep, _csta, _cstb, _codigoSituacaoTributariaCsosn
				, _csosn, _cofinsMonofasico, _pisMonofasico, _simplesNacional);
		}

		public static Ivc Criar() {
			return new Ivc();
		}

		public Ivc ComUf(string uf) {
			Uf = uf;
			return Build();
		}

		public Ivc ComCfop(int cfop) {
			Cfop = cfop;
			return Build();
		}

		public Ivc ComValor(decimal valor) {
			Valor = valor;
			return Build();
		}

		public Ivc ComBaseCalculoIcms(decimal basecalculoicms) {
			BaseCalculoIcms = basecalculoicms;
			return Build();
		}

		public Ivc ComAliquotaIcms(decimal aliquotaicms) {
			AliquotaIcms = aliquotaicms;
			return Build();
		}

		public Ivc ComValorIcmsDebitado(decimal valoricmsdebitado) {
			ValorIcmsDebitado = valoricmsdebitado;
			return Build();
		}

		public Ivc ComIsentasIcms(decimal isentasicms) {
			IsentasIcms = isentasicms;
			return Build();
		}

		public Ivc ComSubstituicaoIcms(bool substituicaoicms) {
			_substituicaoIcms = substituicaoicms;
			return Build();
		}

		public Ivc ComSubstituicaoCofins(bool substituicaocofins) {
			_substituicaoCofins = substituicaocofins;
			return Build();
		}

		public Ivc ComSubstituicaoPisPasep(bool substituicaopispasep) {
			_substituicaoPisPasep = substituicaopispasep;
			return Build();
		}

		public Ivc ComCsta(int csta) {
			_csta = csta;
			return Build();
		}

		public Ivc ComCstb(int cstb) {
			_cstb = cstb;
			return Build();
		}

		public Ivc ComCodigoSituacaoTributariaCsosn(int codigosituacaotributariacsosn) {
			_codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
			return Build();
		}

		public Ivc ComCsosn(int csosn) {
			_csosn = csosn;
			return Build();
		}

		public Ivc ComCofinsMonofasico(bool cofinsmonofasico) {
			_cofinsMonofasico = cofinsmonofasico;
			return Build();
		}

		public Ivc ComPisMonofasico(bool pismonofasico) {
			_pisMonofasico = pismonofasico;
			return Build();
		}

		/// <summary>
		/// Changes which group of fields ObterLinha fills but does not clear the stored values of
		/// the other group; switching back brings them out again.
		/// </summary>
		public Ivc ComSimplesNacional(bool simplesNacional) {
			_simplesNacional = simplesNacional;
			return Build();
		}
	}
}
