/*
 * Builds one text line with a fixed field order for a record of type "23". The record holds five
 * ICMS base/rate/value groups, exempt and other amounts, a rate-differential block with three
 * one-character codes, DCIP figures and destination/sender totals. Criar gives an instance with
 * every decimal at zero and every string null. Each Com method writes its value onto the instance
 * it is called on and returns a new copy from Build, so values pile up along a chain. ObterLinha
 * then passes each current value to the Formatos helpers in a set order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
	/// <summary>
	/// Shares the Tipo code "23" with Registro23S, so the two kinds of line start with the same two
	/// characters and differ only in the fields that follow.
	/// </summary>
	public class Registro23E : IRegistro
	{
		/// <summary>
		/// Reached only through Criar. It leaves every property at its default, which is 0 for the
		/// decimals and null for the three strings, and ObterLinha formats that default for any
		/// field no Com method set.
		/// </summary>
		private Registro23E() { }
		/// <summary>
		/// Copy constructor used only by Build. Its parameter order must match Build's argument
		/// order exactly: most adjacent parameters are decimals, so a swap would still compile and
		/// quietly move values between fields.
		/// </summary>
		private Registro23E(decimal basecalculo1, decimal aliquota1, decimal valoricms1, decimal basecalculo2, decimal aliquota2, decimal valoricms2, decimal basecalculo3, decimal aliquota3, decimal valoricms3, decimal basecalculo4, decimal aliquota4, decimal valoricms4, decimal basecalculo5, decimal aliquota5, decimal valoricms5, decimal isenta, decimal outras, decimal basediferencaaliquotaicmsimobilizado, decimal aliquotadiferencialaliquotaicms, decimal valordiferencialaliquotaicms, string tipodiferencialaliquotaicms, string tipolancamento, string apuracao, decimal baseicmsdcip, decimal aliquotadcip, decimal reducaobaseicms, decimal totalfcpdestino, decimal totalicmsinternodestino, decimal totalicmsinternoremetente)
		{
			BaseCalculo1 = basecalculo1;
			Aliquota1 = aliquota1;
			ValorIcms1 = valoricms1;
			BaseCalculo2 = basecalculo2;
			Aliquota2 = aliquota2;
			ValorIcms2 = valoricms2;
			BaseCalculo3 = basecalculo3;
			Aliquota3 = aliquota3;
			ValorIcms3 = valoricms3;
			BaseCalculo4 = basecalculo4;
			Aliquota4 = aliquota4;
			ValorIcms4 = valoricms4;
			BaseCalculo5 = basecalculo5;
			Aliquota5 = aliquota5;
			ValorIcms5 = valoricms5;
			Isenta = isenta;
			Outras = outras;
			BaseDiferencaAliquotaIcmsImobilizado = basediferencaaliquotaicmsimobilizado;
			AliquotaDiferencialAliquotaIcms = aliquotadiferencialaliquotaicms;
			ValorDiferencialAliquotaIcms = valordiferencialaliquotaicms;
			TipoDiferencialAliquotaIcms = tipodiferencialaliquotaicms;
			TipoLancamento = tipolancamento;
			Apuracao = apuracao;
			BaseIcmsDcip = baseicmsdcip;
			AliquotaDcip = aliquotadcip;
			ReducaoBaseIcms = reducaobaseicms;
			TotalFcpDestino = totalfcpdestino;
			TotalIcmsInternoDestino = totalicmsinternodestino;
			TotalIcmsInternoRemetente = totalicmsinternoremetente;
		}
		/// <summary>
		/// Record code written first on every line. It is computed, so no Com method or Build copy
		/// can change it.
		/// </summary>
		public string Tipo => "23";
		/// <summary>
		/// The setters are protected and both constructors private, so outside code gets instances
		/// only from Criar and changes values only through the Com methods.
		/// </summary>
		public decimal BaseCalculo1 { get; protected set; }
		public decimal Aliquota1 { get; protected set; }
		public decimal ValorIcms1 { get; protected set; }
		public decimal BaseCalculo2 { get; protected set; }
		public decimal Aliquota2 { get; protected set; }
		public decimal ValorIcms2 { get; protected set; }
		public decimal BaseCalculo3 { get; protected set; }
		public decimal Aliquota3 { get; protected set; }
		public decimal ValorIcms3 { get; protected set; }
		public decimal BaseCalculo4 { get; protected set; }
		public decimal Aliquota4 { get; protected set; }
		public decimal ValorIcms4 { get; protected set; }
		public decimal BaseCalculo5 { get; protected set; }
		public decimal Aliquota5 { get; protected set; }
		public decimal ValorIcms5 { get; protected set; }
		public decimal Isenta { get; protected set; }
		public decimal Outras { get; protected set; }
		public decimal BaseDiferencaAliquotaIcmsImobilizado { get; protected set; }
		public decimal AliquotaDiferencialAliquotaIcms { get; protected set; }
		public decimal ValorDiferencialAliquotaIcms { get; protected set; }
		/// <summary>
		/// These three strings stay null until their Com method is called. ObterLinha hands them to
		/// Formatos.FormatarAlfanumerico unchanged, so what an unset code turns into depends on how
		/// that helper treats null.
		/// </summary>
		public string TipoDiferencialAliquotaIcms { get; protected set; }
		public string TipoLancamento { get; protected set; }
		public string Apuracao { get; protected set; }
		public decimal BaseIcmsDcip { get; protected set; }
		public decimal AliquotaDcip { get; protected set; }
		public decimal ReducaoBaseIcms { get; protected set; }
		public decimal TotalFcpDestino { get; protected set; }
		public decimal TotalIcmsInternoDestino { get; protected set; }
		public decimal TotalIcmsInternoRemetente { get; protected set; }
		/// <summary>
		/// Starting point for a record. For example,
		/// Criar().ComBaseCalculo1(1000m).ComAliquota1(18m).ComValorIcms1(180m) yields a copy with
		/// those three values and every other field at its default.
		/// </summary>
		public static Registro23E Criar() => new Registro23E();
		/// <summary>
		/// Copies all 29 current values into a new instance through the private constructor. A
		/// property added to the class must be added here and to that constructor too, or every Com
		/// call drops it from the copy.
		/// </summary>
		protected Registro23E Build() => new Registro23E(BaseCalculo1, Aliquota1, ValorIcms1, BaseCalculo2, Aliquota2, ValorIcms2, BaseCalculo3, Aliquota3, ValorIcms3, BaseCalculo4, Aliquota4, ValorIcms4, BaseCalculo5, Aliquota5, ValorIcms5, Isenta, Outras, BaseDiferencaAliquotaIcmsImobilizado, AliquotaDiferencialAliquotaIcms, ValorDiferencialAliquotaIcms, TipoDiferencialAliquotaIcms, TipoLancamento, Apuracao, BaseIcmsDcip, AliquotaDcip, ReducaoBaseIcms, TotalFcpDestino, TotalIcmsInternoDestino, TotalIcmsInternoRemetente);
		/// <summary>
		/// Like every Com method below, this assigns the value to the receiver before copying. The
		/// receiver is changed as well, while later calls on the returned copy leave the receiver
		/// alone.
		/// </summary>
		public Registro23E ComBaseCalculo1(decimal basecalculo1)
		{
			BaseCalculo1 = basecalculo1;
			return Build();
		}

		public Registro23E ComAliquota1(decimal aliquota1)
		{
			Aliquota1 = aliquota1;
			return Build();
		}

		public Registro23E ComValorIcms1(decimal valoricms1)
		{
			ValorIcms1 = valoricms1;
			return Build();
		}

		public Registro23E ComBaseCalculo2(decimal basecalculo2)
		{
			BaseCalculo2 = basecalculo2;
			return Build();
		}

		public Registro23E ComAliquota2(decimal aliquota2)
		{
			Aliquota2 = aliquota2;
			return Build();
		}

		public Registro23E ComValorIcms2(decimal valoricms2)
		{
			ValorIcms2 = valoricms2;
			return Build();
		}

		public Registro23E ComBaseCalculo3(decimal basecalculo3)
		{
			BaseCalculo3 = basecalculo3;
			return Build();
		}

		public Registro23E ComAliquota3(decimal aliquota3)
		{
			Aliquota3 = aliquota3;
			return Build();
		}

		public Registro23E ComValorIcms3(decimal valoricms3)
		{
			ValorIcms3 = valoricms3;
			return Build();
		}

		public Registro23E ComBaseCalculo4(decimal basecalculo4)
		{
			BaseCalculo4 = basecalculo4;
			return Build();
		}

		public Registro23E ComAliquota4(decimal aliquota4)
		{
			Aliquota4 = aliquota4;
			return Build();
		}

		public Registro23E ComValorIcms4(decimal valoricms4)
		{
			ValorIcms4 = valoricms4;
			return Build();
		}

		public Registro23E ComBaseCalculo5(decimal basecalculo5)
		{
			BaseCalculo5 = basecalculo5;
			return Build();
		}

		public Registro23E ComAliquota5(decimal aliquota5)
		{
			Aliquota5 = aliquota5;
			return Build();
		}

		public Registro23E ComValorIcms5(decimal valoricms5)
		{
			ValorIcms5 = valoricms5;
			return Build();
		}

		public Registro23E ComIsenta(decimal isenta)
		{
			Isenta = isenta;
			return Build();
		}

		public Registro23E ComOutras(decimal outras)
		{
			Outras = outras;
			return Build();
		}

		public Registro23E ComBaseDiferencaAliquotaIcmsImobilizado(decimal basediferencaaliquotaicmsimobilizado)
		{
			BaseDiferencaAliquotaIcmsImobilizado = basediferencaaliquotaicmsimobilizado;
			return Build();
		}

		public Registro23E ComAliquotaDiferencialAliquotaIcms(decimal aliquotadiferencialaliquotaicms)
		{
			AliquotaDiferencialAliquotaIcms = aliquotadiferencialaliquotaicms;
			return Build();
		}

		public Registro23E ComValorDiferencialAliquotaIcms(decimal valordiferencialaliquotaicms)
		{
			ValorDiferencialAliquotaIcms = valordiferencialaliquotaicms;
			return Build();
		}

		/// <summary>
		/// The value is stored as given with no length check. Fitting it into the line is left to
		/// FormatarAlfanumerico, which gets 1 as its second argument, as do TipoLancamento and
		/// Apuracao.
		/// </summary>
		public Registro23E ComTipoDiferencialAliquotaIcms(string tipodiferencialaliquotaicms)
		{
			TipoDiferencialAliquotaIcms = tipodiferencialaliquotaicms;
			return Build();
		}

		public Registro23E ComTipoLancamento(string tipolancamento)
		{
			TipoLancamento = tipolancamento;
			return Build();
		}

		public Registro23E ComApuracao(string apuracao)
		{
			Apuracao = apuracao;
			return Build();
		}

		public Registro23E ComBaseIcmsDcip(decimal baseicmsdcip)
		{
			BaseIcmsDcip = baseicmsdcip;
			return Build();
		}

		public Registro23E ComAliquotaDcip(decimal aliquotadcip)
		{
			AliquotaDcip = aliquotadcip;
			return Build();
		}

		public Registro23E ComReducaoBaseIcms(decimal reducaobaseicms)
		{
			ReducaoBaseIcms = reducaobaseicms;
			return Build();
		}

		public Registro23E ComTotalFcpDestino(decimal totalfcpdestino)
		{
			TotalFcpDestino = totalfcpdestino;
			return Build();
		}

		public Registro23E ComTotalIcmsInternoDestino(decimal totalicmsinternodestino)
		{
			TotalIcmsInternoDestino = totalicmsinternodestino;
			return Build();
		}

		public Registro23E ComTotalIcmsInternoRemetente(decimal totalicmsinternoremetente)
		{
			TotalIcmsInternoRemetente = totalicmsinternoremetente;
			return Build();
		}

		/// <summary>
		/// Concatenates Tipo and 29 formatted fields, and the order of the terms fixes where each
		/// field sits, so moving one term shifts every field after it. Each decimal passes 2 as the
		/// second argument. The third is 12 for bases, values and totals, 4 for every rate and 7
		/// for ReducaoBaseIcms. The three strings sit between ValorDiferencialAliquotaIcms and
		/// BaseIcmsDcip.
		/// </summary>
		public string ObterLinha() => string.Empty
			+ Tipo
			+ Formatos.FormatarNumerico(BaseCalculo1, 2, 12)
			+ Formatos.FormatarNumerico(Aliquota1, 2, 4)
			+ Formatos.FormatarNumerico(ValorIcms1, 2, 12)
			+ Formatos.FormatarNumerico(BaseCalculo2, 2, 12)
			+ Formatos.FormatarNumerico(Aliquota2, 2, 4)
			+ Formatos.FormatarNumerico(ValorIcms2, 2, 12)
			+ Formatos.FormatarNumerico(BaseCalculo3, 2, 12)
			+ Formatos.FormatarNumerico(Aliquota3, 2, 4)
			+ Formatos.FormatarNumerico(ValorIcms3, 2, 12)
			+ Formatos.FormatarNumerico(BaseCalculo4, 2, 12)
			+ Formatos.FormatarNumerico(Aliquota4, 2, 4)
			+ Formatos.FormatarNumerico(ValorIcms4, 2, 12)
			+ Formatos.FormatarNumerico(BaseCalculo5, 2, 12)
			+ Formatos.FormatarNumerico(Aliquota5, 2, 4)
			+ Formatos.FormatarNumerico(ValorIcms5, 2, 12)
			+ Formatos.FormatarNumerico(Isenta, 2, 12)
			+ Formatos.FormatarNumerico(Outras, 2, 12)
			+ Formatos.FormatarNumerico(BaseDiferencaAliquotaIcmsImobilizado, 2, 12)
			+ Formatos.FormatarNumerico(AliquotaDiferencialAliquotaIcms, 2, 4)
			+ Formatos.FormatarNumerico(ValorDiferencialAliquotaIcms, 2, 12)
			+ Formatos.FormatarAlfanumerico(TipoDiferencialAliquotaIcms, 1, true, ' ')
			+ Formatos.FormatarAlfanumerico(TipoLancamento, 1, true, ' ')
			+ Formatos.FormatarAlfanumerico(Apuracao, 1, true, ' ')
			+ Formatos.FormatarNumerico(BaseIcmsDcip, 2, 12)
			+ Formatos.FormatarNumerico(AliquotaDcip, 2, 4)
			+ Formatos.FormatarNumerico(ReducaoBaseIcms, 2, 7)
			+ Formatos.FormatarNumerico(TotalFcpDestino, 2, 12)
			+ Formatos.FormatarNumerico(TotalIcmsInternoDestino, 2, 12)
			+ Formatos.FormatarNumerico(TotalIcmsInternoRemetente, 2, 12);
	}
}
