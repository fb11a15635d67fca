/*
 * Holds a record of type 3500: a DateTime, eighteen Decimal fields and one string, written as a
 * single delimited line. Criar returns an instance with the date at DateTime.MinValue, the
 * Decimals at zero and NumeroTitulo null. Each Com method assigns one property on the receiver and
 * returns a new instance from Build, so a chain of calls gathers every value into its final
 * object. ObterLinha concatenates the type code, the formatted fields in constructor order and
 * Formatos.Delimitador.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
	public class Registro3500 : IRegistro
	{
		#region Private Constructors

		/// <summary>
		/// Private, so objects are created only by Criar or Build.
		/// </summary>
		private Registro3500() { }

		/// <summary>
		/// Only Build calls this constructor. Eighteen of its twenty parameters are Decimal, so
		/// reordering them here or in Build still compiles but silently moves values between
		/// fields.
		/// </summary>
		private Registro3500(
			DateTime vencimento,
			Decimal valor,
			Decimal aliquotacrf,
			Decimal valorcrf,
			Decimal valorirrf,
			Decimal valorissretido,
			Decimal valorinssretido,
			Decimal aliquotapiscosirf,
			Decimal valorpiscosirf,
			Decimal aliquotacofinscosirf,
			Decimal valorcofinscosirf,
			Decimal aliquotacsllcosirf,
			Decimal valorcsllcosirf,
			Decimal aliquotairpjcosirf,
			Decimal valorirpjcosirf,
			Decimal valorirrfp,
			Decimal valorpisretido,
			Decimal valorcofinsretido,
			Decimal valorcsocretido,
			String numerotitulo)
		{
			Vencimento = vencimento;
			Valor = valor;
			AliquotaCRF = aliquotacrf;
			ValorCRF = valorcrf;
			ValorIrrf = valorirrf;
			ValorIssRetido = valorissretido;
			ValorInssRetido = valorinssretido;
			AliquotaPisCosirf = aliquotapiscosirf;
			ValorPisCosirf = valorpiscosirf;
			AliquotaCofinsCosirf = aliquotacofinscosirf;
			ValorCofinsCosirf = valorcofinscosirf;
			AliquotaCsllCosirf = aliquotacsllcosirf;
			ValorCsllCosirf = valorcsllcosirf;
			AliquotaIrpjCosirf = aliquotairpjcosirf;
			ValorIrpjCosirf = valorirpjcosirf;
			ValorIrrfp = valorirrfp;
			ValorPisRetido = valorpisretido;
			ValorCofinsRetido = valorcofinsretido;
			ValorCSOCRetido = valorcsocretido;
			NumeroTitulo = numerotitulo;
		}

		#endregion

		#region Public Properties

		public string Tipo
		{
			// Fixed code written as the first column of every line.
			get { return "3500"; }
		}

		/// <summary>
		/// Tamanho máximo do campo:
		/// 08 caracteres
		/// </summary>
		public DateTime Vencimento { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 posições
		/// </summary>
		public Decimal Valor { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 05 caracteres
		/// </summary>
		public Decimal AliquotaCRF { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorCRF { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorIrrf { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorIssRetido { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorInssRetido { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 06 caracteres
		/// </summary>
		public Decimal AliquotaPisCosirf { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorPisCosirf { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 06 caracteres
		/// </summary>
		public Decimal AliquotaCofinsCosirf { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorCofinsCosirf { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 06 caracteres
		/// </summary>
		public Decimal AliquotaCsllCosirf { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorCsllCosirf { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 06 caracteres
		/// </summary>
		public Decimal AliquotaIrpjCosirf { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorIrpjCosirf { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorIrrfp { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorPisRetido { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorCofinsRetido { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorCSOCRetido { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 20 posições
		/// </summary>
		public String NumeroTitulo { get; protected set; }

		#endregion

		#region Constructors

		public static Registro3500 Criar()
		{
			return new Registro3500();
		}

		/// <summary>
		/// Passes every property in constructor order. A property added to the class must also be
		/// added here and to the constructor, or each Com call would drop it from the returned
		/// copy.
		/// </summary>
		protected Registro3500 Build()
		{
			return new Registro3500(
				Vencimento,
				Valor,
				AliquotaCRF,
				ValorCRF,
				ValorIrrf,
				ValorIssRetido,
				ValorInssRetido,
				AliquotaPisCosirf,
				ValorPisCosirf,
				AliquotaCofinsCosirf,
				ValorCofinsCosirf,
				AliquotaCsllCosirf,
				ValorCsllCosirf,
				AliquotaIrpjCosirf,
				ValorIrpjCosirf,
				ValorIrrfp,
				ValorPisRetido,
				ValorCofinsRetido,
				ValorCSOCRetido,
				NumeroTitulo);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the date that ObterLinha passes to FormatarData. Until this is called, the
		/// DateTime.MinValue default is what gets formatted.
		/// </summary>
		public Registro3500 ComVencimento(DateTime vencimento)
		{
			Vencimento = vencimento;
			return Build();
		}

		/// <summary>
		/// Valor is the first Decimal column, written right after the date.
		/// </summary>
		public Registro3500 ComValor(Decimal valor)
		{
			Valor = valor;
			return Build();
		}

		/// <summary>
		/// The Aliquota fields pass 2 to FormatarNumerico just like the Valor fields, even though
		/// their doc sizes (05 or 06 characters) differ from the 15 of the Valor fields.
		/// </summary>
		public Registro3500 ComAliquotaCRF(Decimal aliquotacrf)
		{
			AliquotaCRF = aliquotacrf;
			return Build();
		}

		public Registro3500 ComValorCRF(Decimal valorcrf)
		{
			ValorCRF = valorcrf;
			return Build();
		}

		/// <summary>
		/// ValorIrrf is a separate property from ValorIrrfp. Each has its own column, and
		/// ValorIrrfp comes later in the line.
		/// </summary>
		public Registro3500 ComValorIrrf(Decimal valorirrf)
		{
			ValorIrrf = valorirrf;
			return Build();
		}

		public Registro3500 ComValorIssRetido(Decimal valorissretido)
		{
			ValorIssRetido = valorissretido;
			return Build();
		}

		public Registro3500 ComValorInssRetido(Decimal valorinssretido)
		{
			ValorInssRetido = valorinssretido;
			return Build();
		}

		/// <summary>
		/// The four Cosirf pairs are written as rate then value for each, in the order Pis, Cofins,
		/// Csll, Irpj.
		/// </summary>
		public Registro3500 ComAliquotaPisCosirf(Decimal aliquotapiscosirf)
		{
			AliquotaPisCosirf = aliquotapiscosirf;
			return Build();
		}

		public Registro3500 ComValorPisCosirf(Decimal valorpiscosirf)
		{
			ValorPisCosirf = valorpiscosirf;
			return Build();
		}

		public Registro3500 ComAliquotaCofinsCosirf(Decimal aliquotacofinscosirf)
		{
			AliquotaCofinsCosirf = aliquotacofinscosirf;
			return Build();
		}

		public Registro3500 ComValorCofinsCosirf(Decimal valorcofinscosirf)
		{
			ValorCofinsCosirf = valorcofinscosirf;
			return Build();
		}

		public Registro3500 ComAliquotaCsllCosirf(Decimal aliquotacsllcosirf)
		{
			AliquotaCsllCosirf = aliquotacsllcosirf;
			return Build();
		}

		public Registro3500 ComValorCsllCosirf(Decimal valorcsllcosirf)
		{
			ValorCsllCosirf = valorcsllcosirf;
			return Build();
		}

		public Registro3500 ComAliquotaIrpjCosirf(Decimal aliquotairpjcosirf)
		{
			AliquotaIrpjCosirf = aliquotairpjcosirf;
			return Build();
		}

		public Registro3500 ComValorIrpjCosirf(Decimal valorirpjcosirf)
		{
			ValorIrpjCosirf = valorirpjcosirf;
			return Build();
		}

		/// <summary>
		/// ValorIrrfp sits between ValorIrpjCosirf and ValorPisRetido in the line. Setting it
		/// leaves ValorIrrf untouched.
		/// </summary>
		public Registro3500 ComValorIrrfp(Decimal valorirrfp)
		{
			ValorIrrfp = valorirrfp;
			return Build();
		}

		public Registro3500 ComValorPisRetido(Decimal valorpisretido)
		{
			ValorPisRetido = valorpisretido;
			return Build();
		}

		public Registro3500 ComValorCofinsRetido(Decimal valorcofinsretido)
		{
			ValorCofinsRetido = valorcofinsretido;
			return Build();
		}

		/// <summary>
		/// ValorCSOCRetido is the last Decimal column, written just before NumeroTitulo.
		/// </summary>
		public Registro3500 ComValorCSOCRetido(Decimal valorcsocretido)
		{
			ValorCSOCRetido = valorcsocretido;
			return Build();
		}

		/// <summary>
		/// NumeroTitulo is the only text field and the last column before the delimiter. It stays
		/// null until set here.
		/// </summary>
		public Registro3500 ComNumeroTitulo(String numerotitulo)
		{
			NumeroTitulo = numerotitulo;
			return Build();
		}

		/// <summary>
		/// The term order defines the columns: type code, date through FormatarData with
		/// "dd/MM/yyyy", eighteen Decimals each passing 2, NumeroTitulo passing 0, then the
		/// delimiter. For example, Criar().ComValor(100).ComValorIrrf(1.5m) produces a line
		/// carrying 100 and 1.5 in the second and fifth Decimal columns, with every other Decimal
		/// written from zero.
		/// </summary>
		public string ObterLinha()
		{
			return Formatos.FormatarAlfanumerico(Tipo, 0) +
				Formatos.FormatarData(Vencimento, "dd/MM/yyyy") +
				Formatos.FormatarNumerico(Valor, 2) +
				Formatos.FormatarNumerico(AliquotaCRF, 2) +
				Formatos.FormatarNumerico(ValorCRF, 2) +
				Formatos.FormatarNumerico(ValorIrrf, 2) +
				Formatos.FormatarNumerico(ValorIssRetido, 2) +
				Formatos.FormatarNumerico(ValorInssRetido, 2) +
				Formatos.FormatarNumerico(AliquotaPisCosirf, 2) +
				Formatos.FormatarNumerico(ValorPisCosirf, 2) +
				Formatos.FormatarNumerico(AliquotaCofinsCosirf, 2) +
				Formatos.FormatarNumerico(ValorCofinsCosirf, 2) +
				Formatos.FormatarNumerico(AliquotaCsllCosirf, 2) +
				Formatos.FormatarNumerico(ValorCsllCosirf, 2) +
				Formatos.FormatarNumerico(AliquotaIrpjCosirf, 2) +
				Formatos.FormatarNumerico(ValorIrpjCosirf, 2) +
				Formatos.FormatarNumerico(ValorIrrfp, 2) +
				Formatos.FormatarNumerico(ValorPisRetido, 2) +
				Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
				Formatos.FormatarNumerico(ValorCSOCRetido, 2) +
				Formatos.FormatarAlfanumerico(NumeroTitulo, 0) +
				Formatos.Delimitador;
		}

		#endregion
	}
}
