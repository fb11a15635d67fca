/*
 * Holds one record of type 3090, made of two Int32 fields, eleven Decimal fields and two strings,
 * and writes it as one delimited text line. Criar gives an instance with every number at zero and
 * both CodigoRecolhimento strings null. Each Com method assigns one property on the receiver and
 * then returns a new instance from Build, so values build up along a chain of calls. ObterLinha
 * emits the type code, then the fifteen fields in constructor order, each formatted by Formatos,
 * and ends with Formatos.Delimitador.
 */
#region

using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
	public class Registro3090 : IRegistro
	{
		#region Private Constructors

		/// <summary>
		/// Private, so new objects come only from Criar or from Build.
		/// </summary>
		private Registro3090() { }

		/// <summary>
		/// Only Build calls this constructor. The fifteen parameters must stay in the same order as
		/// Build's arguments, because eleven of them are Decimal and a misordered pair would
		/// compile and silently swap values.
		/// </summary>
		private Registro3090(
			Int32 cstpiscofins,
			Int32 naturezareceita,
			Decimal valorcontabil,
			Decimal exclusoes,
			Decimal aliquotapis,
			Decimal aliquotacofins,
			Decimal quantidadetributada,
			Decimal valorporunidadepis,
			Decimal valorporunidadecofins,
			Decimal valorpis,
			Decimal valorcofins,
			Decimal exclusaocooperativa,
			String codigorecolhimentopis,
			String codigorecolhimentocofins,
			Decimal percentualreducaobasecalculo)
		{
			CstPisCofins = cstpiscofins;
			NaturezaReceita = naturezareceita;
			ValorContabil = valorcontabil;
			Exclusoes = exclusoes;
			AliquotaPis = aliquotapis;
			AliquotaCofins = aliquotacofins;
			QuantidadeTributada = quantidadetributada;
			ValorPorUnidadePis = valorporunidadepis;
			ValorPorUnidadeCofins = valorporunidadecofins;
			ValorPis = valorpis;
			ValorCofins = valorcofins;
			ExclusaoCooperativa = exclusaocooperativa;
			CodigoRecolhimentoPis = codigorecolhimentopis;
			CodigoRecolhimentoCofins = codigorecolhimentocofins;
			PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
		}

		#endregion

		#region Public Properties

		public string Tipo
		{
			// Fixed code placed at the start of each line to mark the record type.
			get { return "3090"; }
		}

		/// <summary>
		/// Tamanho máximo do campo:
		/// 02 caracteres
		/// </summary>
		public Int32 CstPisCofins { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 03 caracteres
		/// </summary>
		public Int32 NaturezaReceita { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ValorContabil { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal Exclusoes { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 05 caracteres
		/// </summary>
		public Decimal AliquotaPis { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 05 caracteres
		/// </summary>
		public Decimal AliquotaCofins { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 10 caracteres
		/// </summary>
		public Decimal QuantidadeTributada { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 06 caracteres
		/// </summary>
		public Decimal ValorPorUnidadePis { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 06 caracteres
		/// </summary>
		public Decimal ValorPorUnidadeCofins { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 05 caracteres
		/// </summary>
		public Decimal ValorPis { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 05 caracteres
		/// </summary>
		public Decimal ValorCofins { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 15 caracteres
		/// </summary>
		public Decimal ExclusaoCooperativa { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 04 caracteres
		/// </summary>
		public String CodigoRecolhimentoPis { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 04 caracteres
		/// </summary>
		public String CodigoRecolhimentoCofins { get; protected set; }

		/// <summary>
		/// Tamanho máximo do campo:
		/// 5 caracteres
		/// </summary>
		public Decimal PercentualReducaoBaseCalculo { get; protected set; }

		#endregion

		#region Constructors

		public static Registro3090 Criar()
		{
			return new Registro3090();
		}

		/// <summary>
		/// Copies every current property into a new instance. The receiver keeps its values, so
		/// after the call both objects hold the same data.
		/// </summary>
		protected Registro3090 Build()
		{
			return new Registro3090(
				CstPisCofins,
				NaturezaReceita,
				ValorContabil,
				Exclusoes,
				AliquotaPis,
				AliquotaCofins,
				QuantidadeTributada,
				ValorPorUnidadePis,
				ValorPorUnidadeCofins,
				ValorPis,
				ValorCofins,
				ExclusaoCooperativa,
				CodigoRecolhimentoPis,
				CodigoRecolhimentoCofins,
				PercentualReducaoBaseCalculo);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// The value is written onto the current object before the copy is made, so a reference
		/// kept from an earlier step in the chain also shows it.
		/// </summary>
		public Registro3090 ComCstPisCofins(Int32 cstpiscofins)
		{
			CstPisCofins = cstpiscofins;
			return Build();
		}

		/// <summary>
		/// NaturezaReceita is an Int32 and ObterLinha passes 0 with it to FormatarNumerico, the
		/// same as CstPisCofins.
		/// </summary>
		public Registro3090 ComNaturezaReceita(Int32 naturezareceita)
		{
			NaturezaReceita = naturezareceita;
			return Build();
		}

		public Registro3090 ComValorContabil(Decimal valorcontabil)
		{
			ValorContabil = valorcontabil;
			return Build();
		}

		public Registro3090 ComExclusoes(Decimal exclusoes)
		{
			Exclusoes = exclusoes;
			return Build();
		}

		public Registro3090 ComAliquotaPis(Decimal aliquotapis)
		{
			AliquotaPis = aliquotapis;
			return Build();
		}

		public Registro3090 ComAliquotaCofins(Decimal aliquotacofins)
		{
			AliquotaCofins = aliquotacofins;
			return Build();
		}

		/// <summary>
		/// ObterLinha formats this quantity with 3 as the second argument, not the 2 used for most
		/// Decimal fields.
		/// </summary>
		public Registro3090 ComQuantidadeTributada(Decimal quantidadetributada)
		{
			QuantidadeTributada = quantidadetributada;
			return Build();
		}

		/// <summary>
		/// ObterLinha formats this field and ValorPorUnidadeCofins with 4 as the second argument.
		/// These are the only two fields that use 4.
		/// </summary>
		public Registro3090 ComValorPorUnidadePis(Decimal valorporunidadepis)
		{
			ValorPorUnidadePis = valorporunidadepis;
			return Build();
		}

		public Registro3090 ComValorPorUnidadeCofins(Decimal valorporunidadecofins)
		{
			ValorPorUnidadeCofins = valorporunidadecofins;
			return Build();
		}

		public Registro3090 ComValorPis(Decimal valorpis)
		{
			ValorPis = valorpis;
			return Build();
		}

		public Registro3090 ComValorCofins(Decimal valorcofins)
		{
			ValorCofins = valorcofins;
			return Build();
		}

		public Registro3090 ComExclusaoCooperativa(Decimal exclusaocooperativa)
		{
			ExclusaoCooperativa = exclusaocooperativa;
			return Build();
		}

		/// <summary>
		/// Text field, written through FormatarAlfanumerico rather than FormatarNumerico.
		/// </summary>
		public Registro3090 ComCodigoRecolhimentoPis(String codigorecolhimentopis)
		{
			CodigoRecolhimentoPis = codigorecolhimentopis;
			return Build();
		}

		public Registro3090 ComCodigoRecolhimentoCofins(String codigorecolhimentocofins)
		{
			CodigoRecolhimentoCofins = codigorecolhimentocofins;
			return Build();
		}

		/// <summary>
		/// This is the last field before the delimiter in ObterLinha. Every other value is carried
		/// unchanged into the returned copy.
		/// </summary>
		public Registro3090 ComPercentualReducaoBaseCalculo(Decimal percentualreducaobasecalculo)
		{
			PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
			return Build();
		}

		/// <summary>
		/// The terms are concatenated in a fixed order that defines the columns of the line, so
		/// inserting or moving one shifts every later column. The two Int32 fields pass 0 to
		/// FormatarNumerico, QuantidadeTributada passes 3, the two per-unit values pass 4 and the
		/// other Decimals pass 2. The two CodigoRecolhimento strings go through
		/// FormatarAlfanumerico with 0.
		/// </summary>
		public string ObterLinha()
		{
			return Formatos.FormatarAlfanumerico(Tipo, 0) +
				Formatos.FormatarNumerico(CstPisCofins, 0) +
				Formatos.FormatarNumerico(NaturezaReceita, 0) +
				Formatos.FormatarNumerico(ValorContabil, 2) +
				Formatos.FormatarNumerico(Exclusoes, 2) +
				Formatos.FormatarNumerico(AliquotaPis, 2) +
				Formatos.FormatarNumerico(AliquotaCofins, 2) +
				Formatos.FormatarNumerico(QuantidadeTributada, 3) +
				Formatos.FormatarNumerico(ValorPorUnidadePis, 4) +
				Formatos.FormatarNumerico(ValorPorUnidadeCofins, 4) +
				Formatos.FormatarNumerico(ValorPis, 2) +
				Formatos.FormatarNumerico(ValorCofins, 2) +
				Formatos.FormatarNumerico(ExclusaoCooperativa, 2) +
				Formatos.FormatarAlfanumerico(CodigoRecolhimentoPis, 0) +
				Formatos.FormatarAlfanumerico(CodigoRecolhimentoCofins, 0) +
				Formatos.FormatarNumerico(PercentualReducaoBaseCalculo, 2) +
				Formatos.Delimitador;
		}

		#endregion
	}
}
