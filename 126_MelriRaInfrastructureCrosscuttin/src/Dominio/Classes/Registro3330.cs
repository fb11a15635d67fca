/*
 * Holds a record of type 3330 with an item code and a value. It uses the same set-then-copy
 * pattern as the other records, through Criar, the Com methods and Build. ObterLinha writes the
 * type, the code, the value and the delimiter. Registro3300 carries a sequence of these.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
	public class Registro3330 : IRegistro
	{
		#region Private Constructors

		private Registro3330() { }

		private Registro3330(
			String codigoitem,
			Decimal valor)
		{
			CodigoItem = codigoitem;
			Valor = valor;
		}

		#endregion

		#region Public Properties

		public string Tipo
		{
			get { return "3330"; }
		}

		/// <summary>
		/// Tamanho máximo: 20 caracteres
		/// </summary>
		public String CodigoItem { get; protected set; }

		/// <summary>
		/// Tamanho máximo: 15 caracteres
		/// </summary>
		public Decimal Valor { get; protected set; }

		#endregion

		#region Constructors

		public static Registro3330 Criar()
		{
			return new Registro3330();
		}

		protected Registro3330 Build()
		{
			return new Registro3330(
				CodigoItem,
				Valor);
		}

		#endregion

		#region Public Methods

		public Registro3330 ComCodigoItem(String codigoitem)
		{
			CodigoItem = codigoitem;
			return Build();
		}

		/// <summary>
		/// Valor is zero until this is set. ObterLinha formats it with 2 as the second argument.
		/// </summary>
		public Registro3330 ComValor(Decimal valor)
		{
			Valor = valor;
			return Build();
		}

		public string ObterLinha()
		{
			return Formatos.FormatarAlfanumerico(Tipo, 0) +
				Formatos.FormatarAlfanumerico(CodigoItem, 0) +
				Formatos.FormatarNumerico(Valor, 2) +
				Formatos.Delimitador;
		}

		#endregion
	}
}
