/*
 * Builds ArquivoSngpc entities fluently: each Setar method stores one value in a private field and
 * returns the same factory, so calls can be chained in any order, and Criar passes all stored
 * values to the ArquivoSngpc constructor. Fields that are never set keep their defaults, which are
 * null for strings and DateTime.MinValue for dates.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{
	public class ArquivoSngpcFactory : FactoryEntityBase<ArquivoSngpcFactory>
	{
		#region Campos

		private String EmpresaReferencia;
		private String CodigoHash;
		private String NomeArquivo;
		private DateTime DataTransmissao;
		private DateTime DataValidacao;
		private DateTime InicioReferencia;
		private DateTime FimReferencia;
		private String MensagemValidacao;

		#endregion

		#region Métodos

		/// <summary>
		/// Each setter is virtual and returns this, and calling one twice keeps only the last
		/// value.
		/// </summary>
		public virtual ArquivoSngpcFactory SetarEmpresaReferencia(String empresaReferencia) { this.EmpresaReferencia = empresaReferencia; return this; }
		public virtual ArquivoSngpcFactory SetarCodigoHash(String codigoHash) { this.CodigoHash = codigoHash; return this; }
		public virtual ArquivoSngpcFactory SetarNomeArquivo(String nomeArquivo) { this.NomeArquivo = nomeArquivo; return this; }
		public virtual ArquivoSngpcFactory SetarDataTransmissao(DateTime dataTransmissao) { this.DataTransmissao = dataTransmissao; return this; }
		public virtual ArquivoSngpcFactory SetarDataValidacao(DateTime dataValidacao) { this.DataValidacao = dataValidacao; return this; }
		public virtual ArquivoSngpcFactory SetarInicioReferencia(DateTime inicioReferencia) { this.InicioReferencia = inicioReferencia; return this; }
		public virtual ArquivoSngpcFactory SetarFimReferencia(DateTime fimReferencia) { this.FimReferencia = fimReferencia; return this; }
		public virtual ArquivoSngpcFactory SetarMensagemValidacao(String mensagemValidacao) { this.MensagemValidacao = mensagemValidacao; return this; }

		/// <summary>
		/// Ativo, Versao and Id are not declared here and come from the FactoryEntityBase base.
		/// Criar does not reset any field, so a second call builds an entity with the same values.
		/// </summary>
		public virtual ArquivoSngpc Criar()
		{
			return new ArquivoSngpc(
				this.EmpresaReferencia,
				this.CodigoHash,
				this.NomeArquivo,
				this.DataTransmissao,
				this.DataValidacao,
				this.InicioReferencia,
				this.FimReferencia,
				this.MensagemValidacao,
				this.Ativo,
				this.Versao,
				this.Id
			);
		}

		#endregion
	}
}
