/*
 * Holds a record of type 3300: a DateTime, six strings, a Decimal and two sequences of
 * Registro3310 and Registro3330 objects. Instances start from Criar and are filled through Com
 * methods. Each Com method assigns on the receiver and returns a copy from Build, which passes the
 * sequences on by reference. ObterLinha writes only the eight non-collection fields, so the child
 * sequences are held here but never appear in this record's own line.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
	public class Registro3300 : IRegistro
	{
		#region Private Constructors

		private Registro3300() { }

		/// <summary>
		/// The two sequences are assigned by reference. The new instance shares whatever object the
		/// caller passed, and no copy of its elements is taken.
		/// </summary>
		private Registro3300(
			DateTime datalancamento,
			String contacontabildebito,
			String contacontabilcredito,
			Decimal valorlancamento,
			String codigohistoricocontabil,
			String descricaohistoricocontabil,
			String usuario,
			String codigofilial,
		    IEnumerable<Registro3310> registro3310,
            IEnumerable<Registro3330> registro3330)
		{
			DataLancamento = datalancamento;
			ContaContabilDebito = contacontabildebito;
			ContaContabilCredito = contacontabilcredito;
			ValorLancamento = valorlancamento;
			CodigoHistoricoContabil = codigohistoricocontabil;
			DescricaoHistoricoContabil = descricaohistoricocontabil;
			Usuario = usuario;
			CodigoFilial = codigofilial;
		    Registro3310 = registro3310;
		    Registro3330 = registro3330;
		}

        #endregion

        #region Public Properties

        public string Tipo
		{
			get { return "3300"; }
		}

		/// <summary>
		/// Tamanho Máximo: 8 caracteres
		/// </summary>
		public DateTime DataLancamento { get; protected set; }

		/// <summary>
		/// Tamanho Máximo: 20 caracteres
		/// </summary>
		public String ContaContabilDebito { get; protected set; }

		/// <summary>
		/// Tamanho Máximo: 20 caracteres
		/// </summary>
		public String ContaContabilCredito { get; protected set; }

		/// <summary>
		/// Tamanho Máximo: 15 casas decimais
		/// </summary>
		public Decimal ValorLancamento { get; protected set; }

		/// <summary>
		/// Tamanho Máximo: 4 caracteres
		/// </summary>
		public String CodigoHistoricoContabil { get; protected set; }

		/// <summary>
		/// Tamanho Máximo: 500 caracteres
		/// </summary>
		public String DescricaoHistoricoContabil { get; protected set; }

		/// <summary>
		/// Tamanho Máximo: 8 caracteres
		/// </summary>
		public String Usuario { get; protected set; }

		/// <summary>
		/// Tamanho Máximo: 3 caracteres
		/// </summary>
		public String CodigoFilial { get; protected set; }

		/// <summary>
		/// Null after Criar until ComRegistro3310 is called. Build hands the same reference to each
		/// copy, so every instance in a chain points at one sequence.
		/// </summary>
		public IEnumerable<Registro3310> Registro3310 { get; protected set; }

        /// <summary>
        /// Handled like Registro3310: null until set, and shared by reference between each copy
        /// Build makes.
        /// </summary>
        public IEnumerable<Registro3330> Registro3330 { get; protected set; }

        #endregion

        #region Constructors

        public static Registro3300 Criar()
		{
			return new Registro3300();
		}

		/// <summary>
		/// Copies all ten properties into a new object, including both sequence references.
		/// </summary>
		protected Registro3300 Build()
		{
			return new Registro3300(
				DataLancamento,
				ContaContabilDebito,
				ContaContabilCredito,
				ValorLancamento,
				CodigoHistoricoContabil,
				DescricaoHistoricoContabil,
				Usuario,
				CodigoFilial,
                Registro3310,
                Registro3330);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Until this is called, DataLancamento holds DateTime.MinValue, and ObterLinha formats
		/// that default.
		/// </summary>
		public Registro3300 ComDataLancamento(DateTime datalancamento)
		{
			DataLancamento = datalancamento;
			return Build();
		}

		public Registro3300 ComContaContabilDebito(String contacontabildebito)
		{
			ContaContabilDebito = contacontabildebito;
			return Build();
		}

		public Registro3300 ComContaContabilCredito(String contacontabilcredito)
		{
			ContaContabilCredito = contacontabilcredito;
			return Build();
		}

		public Registro3300 ComValorLancamento(Decimal valorlancamento)
		{
			ValorLancamento = valorlancamento;
			return Build();
		}

		public Registro3300 ComCodigoHistoricoContabil(String codigohistoricocontabil)
		{
			CodigoHistoricoContabil = codigohistoricocontabil;
			return Build();
		}

		public Registro3300 ComDescricaoHistoricoContabil(String descricaohistoricocontabil)
		{
			DescricaoHistoricoContabil = descricaohistoricocontabil;
			return Build();
		}

        public Registro3300 ComUsuario(String usuario)
		{
			Usuario = usuario;
			return Build();
		}

		public Registro3300 ComCodigoFilial(String codigofilial)
		{
			CodigoFilial = codigofilial;
			return Build();
		}

        /// <summary>
        /// The sequence is stored without being enumerated. If the caller passes a deferred query,
        /// it is evaluated only when some later code enumerates it.
        /// </summary>
        public Registro3300 ComRegistro3310(IEnumerable<Registro3310> registro3310)
		{
			Registro3310 = registro3310;
			return Build();
		}

        public Registro3300 ComRegistro3330(IEnumerable<Registro3330> registro3330)
		{
            Registro3330 = registro3330;
			return Build();
		}


		/// <summary>
		/// Only the eight non-collection fields are written. Registro3310 and Registro3330 are not
		/// part of this line. The date goes through FormatarData with "dd/MM/yyyy", ValorLancamento
		/// passes 2 to FormatarNumerico, and the strings pass 0 to FormatarAlfanumerico.
		/// </summary>
		public string ObterLinha()
		{
			return Formatos.FormatarAlfanumerico(Tipo, 0) +
				Formatos.FormatarData(DataLancamento, "dd/MM/yyyy") +
				Formatos.FormatarAlfanumerico(ContaContabilDebito, 0) +
				Formatos.FormatarAlfanumerico(ContaContabilCredito, 0) +
				Formatos.FormatarNumerico(ValorLancamento, 2) +
				Formatos.FormatarAlfanumerico(CodigoHistoricoContabil, 0) +
				Formatos.FormatarAlfanumerico(DescricaoHistoricoContabil, 0) +
				Formatos.FormatarAlfanumerico(Usuario, 0) +
				Formatos.FormatarAlfanumerico(CodigoFilial, 0) +
				Formatos.Delimitador;
		}

		#endregion
	}
}
