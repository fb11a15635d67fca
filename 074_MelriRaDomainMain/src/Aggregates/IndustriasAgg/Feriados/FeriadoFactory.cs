/*
 * Collects the values for a Feriado through chained setters and builds it in Criar. This class
 * holds the description, the yearly flag, the start and end dates and the company reference.
 * Ativo, Versao and Id come from FactoryEntityBase. Setters can be called in any order. Any date
 * never set stays at DateTime's default value when Criar runs.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Feriados
{
	using MelriRa.Domain.Core;
	using MongoDB.Bson;
	using System;
	using Resources;
	using System.Runtime.CompilerServices;

	public class FeriadoFactory : FactoryEntityBase<FeriadoFactory>
	{
		private string descricao;
		/// <summary>
		/// A plain bool, so it is false unless SetarAnualmente(true) is called.
		/// </summary>
		private bool anualmente;
		private DateTime dataInicial;
		private DateTime dataFinal;
		private string empresaReferencia;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FeriadoFactory SetarDescricao(string descricao)
		{
			this.descricao = descricao;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FeriadoFactory SetarAnualmente(bool anualmente)
		{
			this.anualmente = anualmente;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FeriadoFactory SetarDataInicial(DateTime dataInicial)
		{
			this.dataInicial = dataInicial;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FeriadoFactory SetarDataFinal(DateTime dataFinal)
		{
			this.dataFinal = dataFinal;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FeriadoFactory SetarEmpresaReferencia(string empresaReferencia)
		{
			this.empresaReferencia = empresaReferencia;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Feriado Criar()
		{
			// The text company reference is parsed only here. The factory itself does not compare
			// dataInicial with dataFinal, and passes both dates as given.
			return new Feriado(this.descricao, this.anualmente, this.dataInicial, this.dataFinal, HelperObjectId.TryParseReferencia(this.empresaReferencia), this.Ativo, this.Versao, this.Id);
		}
	}
}
