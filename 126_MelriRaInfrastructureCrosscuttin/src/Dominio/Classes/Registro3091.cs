/*
 * Holds a record of type 3091 with seven fields and writes it as one text line. Criar gives an
 * empty instance, with CodigoReceita null and the numbers at zero. Each Com method stores a value
 * on the receiver and returns a new copy from Build. ObterLinha joins the type code, the formatted
 * fields and Formatos.Delimitador in constructor order.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
	public class Registro3091 : IRegistro
	{
		#region Private Constructors

		private Registro3091() { }

		/// <summary>
		/// Called only from Build. Five of the parameters are Decimal, so their order must match
		/// Build's arguments exactly or values end up in the wrong properties without any compile
		/// error.
		/// </summary>
		private Registro3091(
			Int32 cstpiscofins,
			String codigoreceita,
			Decimal valorcontabil,
			Decimal aliquotapis,
			Decimal aliquotacofins,
			Decimal valorpis,
			Decimal valorcofins)
		{
			CstPisCofins = cstpiscofins;
			CodigoReceita = codigoreceita;
			ValorContabil = valorcontabil;
			AliquotaPis = aliquotapis;
			AliquotaCofins = aliquotacofins;
			ValorPis = valorpis;
			ValorCofins = valorcofins;
		}

		#endregion

		#region Public Properties

		public string Tipo
		{
			// Identifying code written first on the line.
			get { return "3091"; }
		}

		/// <summary>
		/// Tamanho máximo do campo:
		/// 02 caracteres
		/// </summary>
		public Int32 CstPisCofins { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 04 caracteres
		/// </summary>
		public String CodigoReceita { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorContabil { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 5 caracteres
		/// </summary>
		public Decimal AliquotaPis { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 5 caracteres
		/// </summary>
		public Decimal AliquotaCofins { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorPis { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorCofins { get; protected set; }

		#endregion

		#region Constructors

		public static Registro3091 Criar()
		{
			return new Registro3091();
		}

		/// <summary>
		/// Copies all seven properties into a new object. The object this is called on keeps its
		/// own values.
		/// </summary>
		protected Registro3091 Build()
		{
			return new Registro3091(
				CstPisCofins,
				CodigoReceita,
				ValorContabil,
				AliquotaPis,
				AliquotaCofins,
				ValorPis,
				ValorCofins);
		}

		#endregion

		#region Public Methods

		public Registro3091 ComCstPisCofins(Int32 cstpiscofins)
		{
			CstPisCofins = cstpiscofins;
			return Build();
		}

		/// <summary>
		/// CodigoReceita is text, so unlike CstPisCofins it is written with FormatarAlfanumerico,
		/// not FormatarNumerico.
		/// </summary>
		public Registro3091 ComCodigoReceita(String codigoreceita)
		{
			CodigoReceita = codigoreceita;
			return Build();
		}

		public Registro3091 ComValorContabil(Decimal valorcontabil)
		{
			ValorContabil = valorcontabil;
			return Build();
		}

		public Registro3091 ComAliquotaPis(Decimal aliquotapis)
		{
			AliquotaPis = aliquotapis;
			return Build();
		}

		public Registro3091 ComAliquotaCofins(Decimal aliquotacofins)
		{
			AliquotaCofins = aliquotacofins;
			return Build();
		}

		/// <summary>
		/// Like the other Com methods, this changes the receiver as well as the returned copy, so
		/// both report the same ValorPis afterwards.
		/// </summary>
		public Registro3091 ComValorPis(Decimal valorpis)
		{
			ValorPis = valorpis;
			return Build();
		}

		public Registro3091 ComValorCofins(Decimal valorcofins)
		{
			ValorCofins = valorcofins;
			return Build();
		}

		/// <summary>
		/// Column order follows the constructor. CstPisCofins passes 0 to FormatarNumerico and
		/// every Decimal passes 2. A field that was never set is written from its default: zero for
		/// numbers, null for CodigoReceita.
		/// </summary>
		public string ObterLinha()
		{
			return Formatos.FormatarAlfanumerico(Tipo, 0) +
				Formatos.FormatarNumerico(CstPisCofins, 0) +
				Formatos.FormatarAlfanumerico(CodigoReceita, 0) +
				Formatos.FormatarNumerico(ValorContabil, 2) +
				Formatos.FormatarNumerico(AliquotaPis, 2) +
				Formatos.FormatarNumerico(AliquotaCofins, 2) +
				Formatos.FormatarNumerico(ValorPis, 2) +
				Formatos.FormatarNumerico(ValorCofins, 2) +
				Formatos.Delimitador;
		}

		#endregion
	}
}
