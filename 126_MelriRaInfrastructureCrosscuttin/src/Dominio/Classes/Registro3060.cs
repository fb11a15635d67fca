/*
 * Holds one record of type 3060 and writes it out as a single text line. Criar returns an empty
 * instance. Each Com method stores one value on the object it is called on and then returns a
 * fresh copy made by Build, so a chain of calls carries every value forward into the last object.
 * ObterLinha joins the type code and the fields, each passed through Formatos, and ends the line
 * with Formatos.Delimitador.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
	public class Registro3060 : IRegistro
	{		
		#region Private Constructors

		/// <summary>
		/// Reached only through Criar. CodigoAtividade stays null and every Decimal stays at zero
		/// until a Com method sets it.
		/// </summary>
		private Registro3060() { }

		/// <summary>
		/// Only Build calls this constructor. Its parameter order must match Build's arguments,
		/// because five parameters are Decimal and a swapped pair would still compile.
		/// </summary>
		private Registro3060(
			String codigoatividade,
			Decimal receitabruta,
			Decimal receitabrutatotal,
			Decimal desconto,
			Decimal ipi,
			Decimal icmsst)
		{
			CodigoAtividade = codigoatividade;
			ReceitaBruta = receitabruta;
			ReceitaBrutaTotal = receitabrutatotal;
			Desconto = desconto;
			Ipi = ipi;
			IcmsST = icmsst;
		}

		#endregion

		#region Public Properties

		public string Tipo
		{
			// Fixed code written as the first field of every line this class produces.
			get { return "3060"; }
		}

		/// <summary>
		/// Tamanho máximo do campo:
		/// 10 posições
		/// </summary>
		public String CodigoAtividade { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 posições
		/// </summary>
		public Decimal ReceitaBruta { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 posições
		/// </summary>
		public Decimal ReceitaBrutaTotal { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 posições
		/// </summary>
		public Decimal Desconto { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 posições
		/// </summary>
		public Decimal Ipi { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 posições
		/// </summary>
		public Decimal IcmsST { get; protected set; }

		#endregion

		#region Constructors

		public static Registro3060 Criar()
		{
			return new Registro3060();
		}

		protected Registro3060 Build()
		{
			return new Registro3060(
				CodigoAtividade,
				ReceitaBruta,
				ReceitaBrutaTotal,
				Desconto,
				Ipi,
				IcmsST);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the field on the current object, then returns a copy. For example,
		/// Criar().ComCodigoAtividade("A").ComReceitaBruta(10) ends with an object holding both "A"
		/// and 10, while the object returned by the first call also received the 10.
		/// </summary>
		public Registro3060 ComCodigoAtividade(String codigoatividade)
		{
			CodigoAtividade = codigoatividade;
			return Build();
		}

		public Registro3060 ComReceitaBruta(Decimal receitabruta)
		{
			ReceitaBruta = receitabruta;
			return Build();
		}

		public Registro3060 ComReceitaBrutaTotal(Decimal receitabrutatotal)
		{
			ReceitaBrutaTotal = receitabrutatotal;
			return Build();
		}

		public Registro3060 ComDesconto(Decimal desconto)
		{
			Desconto = desconto;
			return Build();
		}

		public Registro3060 ComIpi(Decimal ipi)
		{
			Ipi = ipi;
			return Build();
		}

		public Registro3060 ComIcmsST(Decimal icmsst)
		{
			IcmsST = icmsst;
			return Build();
		}

		/// <summary>
		/// The order of the terms fixes the order of the columns in the line. The Decimal fields
		/// pass 2 as the second argument and the text fields pass 0.
		/// </summary>
		public string ObterLinha()
		{
			return Formatos.FormatarAlfanumerico(Tipo, 0) +
				Formatos.FormatarAlfanumerico(CodigoAtividade, 0) +
				Formatos.FormatarNumerico(ReceitaBruta, 2) +
				Formatos.FormatarNumerico(ReceitaBrutaTotal, 2) +
				Formatos.FormatarNumerico(Desconto, 2) +
				Formatos.FormatarNumerico(Ipi, 2) +
				Formatos.FormatarNumerico(IcmsST, 2) +
				Formatos.Delimitador;
		}

		#endregion
	}
}
