/*
 * Builds the text line for a shorter type "23" record: the same five ICMS base/rate/value groups,
 * exempt and other amounts, base reduction and three destination/sender totals. It has no
 * rate-differential, code or DCIP fields and closes with an empty alphanumeric field. Criar gives
 * an instance with all decimals at zero. Each Com method writes its value onto the receiver and
 * returns a fresh copy from Build, and ObterLinha formats the current values in a fixed order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
	/// <summary>
	/// Shares Tipo "23" with Registro23E, so the code at the start of the line does not tell the
	/// two apart.
	/// </summary>
	public class Registro23S : IRegistro
	{
		private Registro23S() { }
		/// <summary>
		/// Used only by Build. All 21 parameters are decimals, so their order must track Build's
		/// argument list exactly, since a swap would compile and move values between fields.
		/// </summary>
		private Registro23S(decimal basecalculo1, decimal aliquota1, decimal valoricms1, decimal basecalculo2, decimal aliquota2, decimal valoricms2, decimal basecalculo3, decimal aliquota3, decimal valoricms3, decimal basecalculo4, decimal aliquota4, decimal valoricms4, decimal basecalculo5, decimal aliquota5, decimal valoricms5, decimal isenta, decimal outras, decimal reducaobaseicms, decimal totalfcpdestino, decimal totalicmsinternodestino, decimal totalicmsinternoremetente)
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
			ReducaoBaseIcms = reducaobaseicms;
			TotalFcpDestino = totalfcpdestino;
			TotalIcmsInternoDestino = totalicmsinternodestino;
			TotalIcmsInternoRemetente = totalicmsinternoremetente;
		}
		/// <summary>
		/// Computed, so it reads "23" on every copy.
		/// </summary>
		public string Tipo => "23";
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
		public decimal ReducaoBaseIcms { get; protected set; }
		public decimal TotalFcpDestino { get; protected set; }
		public decimal TotalIcmsInternoDestino { get; protected set; }
		public decimal TotalIcmsInternoRemetente { get; protected set; }
		public static Registro23S Criar() => new Registro23S();
		/// <summary>
		/// Copies all 21 current values into a new instance. A property added to the class but left
		/// out here and in the constructor would be lost on every Com call.
		/// </summary>
		protected Registro23S Build() => new Registro23S(BaseCalculo1, Aliquota1, ValorIcms1, BaseCalculo2, Aliquota2, ValorIcms2, BaseCalculo3, Aliquota3, ValorIcms3, BaseCalculo4, Aliquota4, ValorIcms4, BaseCalculo5, Aliquota5, ValorIcms5, Isenta, Outras, ReducaoBaseIcms, TotalFcpDestino, TotalIcmsInternoDestino, TotalIcmsInternoRemetente);
		/// <summary>
		/// Sets the value on the receiver, then returns a new copy, so both carry it afterwards.
		/// Every Com method below works the same way, so Criar().ComIsenta(50m).ComOutras(10m) ends
		/// with both values set.
		/// </summary>
		public Registro23S ComBaseCalculo1(decimal basecalculo1)
		{
			BaseCalculo1 = basecalculo1;
			return Build();
		}

		public Registro23S ComAliquota1(decimal aliquota1)
		{
			Aliquota1 = aliquota1;
			return Build();
		}

		public Registro23S ComValorIcms1(decimal valoricms1)
		{
			ValorIcms1 = valoricms1;
			return Build();
		}

		public Registro23S ComBaseCalculo2(decimal basecalculo2)
		{
			BaseCalculo2 = basecalculo2;
			return Build();
		}

		public Registro23S ComAliquota2(decimal aliquota2)
		{
			Aliquota2 = aliquota2;
			return Build();
		}

		public Registro23S ComValorIcms2(decimal valoricms2)
		{
			ValorIcms2 = valoricms2;
			return Build();
		}

		public Registro23S ComBaseCalculo3(decimal basecalculo3)
		{
			BaseCalculo3 = basecalculo3;
			return Build();
		}

		public Registro23S ComAliquota3(decimal aliquota3)
		{
			Aliquota3 = aliquota3;
			return Build();
		}

		public Registro23S ComValorIcms3(decimal valoricms3)
		{
			ValorIcms3 = valoricms3;
			return Build();
		}

		public Registro23S ComBaseCalculo4(decimal basecalculo4)
		{
			BaseCalculo4 = basecalculo4;
			return Build();
		}

		public Registro23S ComAliquota4(decimal aliquota4)
		{
			Aliquota4 = aliquota4;
			return Build();
		}

		public Registro23S ComValorIcms4(decimal valoricms4)
		{
			ValorIcms4 = valoricms4;
			return Build();
		}

		public Registro23S ComBaseCalculo5(decimal basecalculo5)
		{
			BaseCalculo5 = basecalculo5;
			return Build();
		}

		public Registro23S ComAliquota5(decimal aliquota5)
		{
			Aliquota5 = aliquota5;
			return Build();
		}

		public Registro23S ComValorIcms5(decimal valoricms5)
		{
			ValorIcms5 = valoricms5;
			return Build();
		}

		public Registro23S ComIsenta(decimal isenta)
		{
			Isenta = isenta;
			return Build();
		}

		public Registro23S ComOutras(decimal outras)
		{
			Outras = outras;
			return Build();
		}

		public Registro23S ComReducaoBaseIcms(decimal reducaobaseicms)
		{
			ReducaoBaseIcms = reducaobaseicms;
			return Build();
		}

		public Registro23S ComTotalFcpDestino(decimal totalfcpdestino)
		{
			TotalFcpDestino = totalfcpdestino;
			return Build();
		}

		public Registro23S ComTotalIcmsInternoDestino(decimal totalicmsinternodestino)
		{
			TotalIcmsInternoDestino = totalicmsinternodestino;
			return Build();
		}

		public Registro23S ComTotalIcmsInternoRemetente(decimal totalicmsinternoremetente)
		{
			TotalIcmsInternoRemetente = totalicmsinternoremetente;
			return Build();
		}

		/// <summary>
		/// Uses the same order and arguments as Registro23E for the five groups, Isenta and Outras,
		/// so both lines match through Outras. ReducaoBaseIcms (third argument 7) and the three
		/// totals then follow directly. After the totals comes FormatarAlfanumerico on an empty
		/// string with 47, not further data.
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
			+ Formatos.FormatarNumerico(ReducaoBaseIcms, 2, 7)
			+ Formatos.FormatarNumerico(TotalFcpDestino, 2, 12)
			+ Formatos.FormatarNumerico(TotalIcmsInternoDestino, 2, 12)
			+ Formatos.FormatarNumerico(TotalIcmsInternoRemetente, 2, 12)
			+ Formatos.FormatarAlfanumerico(string.Empty, 47, true, ' ');
	}
}
