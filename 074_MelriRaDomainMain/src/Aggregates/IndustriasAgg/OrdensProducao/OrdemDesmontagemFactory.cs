/*
 * Builds an OrdemDesmontagem step by step. Each Setar method stores one value in a private field
 * and returns the same factory, so calls can be chained. Criar then passes the stored values,
 * along with Versao and Id, to the OrdemDesmontagem constructor. The setters can be called in any
 * order and repeated, and the last value set is the one used.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao {
	public class OrdemDesmontagemFactory : EntityVersaoFactory<OrdemDesmontagemFactory> {
		private string Descricao;
		private FichaTecnica FichaTecnica;
		private decimal Quantidade;
		private ObjectId FichaTecnicaProdutoReferencia;
		private string Observacao;
		private ObjectId EmpresaReferencia;
		private long Numero;
		private DateTime dataHoraEmissao;
		private string FichaTecnicaProdutoDescricao;
		private string NomeUsuario;

		public virtual OrdemDesmontagemFactory SetarNumero(long numero) {
			this.Numero = numero;
			return this;
		}

		public virtual OrdemDesmontagemFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
		{
			this.dataHoraEmissao = dataHoraEmissao;
			return this;
		}

		public virtual OrdemDesmontagemFactory SetarDescricao(string descricao) {
			this.Descricao = descricao;
			return this;
		}

		public virtual OrdemDesmontagemFactory SetarQuantidade(decimal quantidade) {
			this.Quantidade = quantidade;
			return this;
		}

		public virtual OrdemDesmontagemFactory SetarProdutoDesmontadoReferencia(string produtoDesmontadoReferencia) {
			// The reference arrives as a string and is converted here, so the order is built with
			// an ObjectId rather than text.
			this.FichaTecnicaProdutoReferencia = HelperObjectId.TryParseReferencia(produtoDesmontadoReferencia);
			return this;
		}

		public virtual OrdemDesmontagemFactory SetarProdutoDesmontadoDescricao(string produtoDesmontadoDescricao) {
			this.FichaTecnicaProdutoDescricao = produtoDesmontadoDescricao;
			return this;
		}

		public virtual OrdemDesmontagemFactory SetarObservacao(string observacao) {
			this.Observacao = observacao;
			return this;
		}

		public virtual OrdemDesmontagemFactory SetarEmpresaReferencia(string empresaReferencia) {
			this.EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
			return this;
		}

		public virtual OrdemDesmontagemFactory SetarNomeUsuario(string nomeUsuario)
		{
			this.NomeUsuario = nomeUsuario;
			return this;
		}

		/// <summary>
		/// A value that was never set reaches the constructor as its default: 0 for Numero and
		/// Quantidade, null for the strings, DateTime.MinValue for the emission time and a default
		/// ObjectId for the references. The fields are not cleared afterwards, so calling Criar
		/// again builds another order with the same values.
		/// </summary>
		public virtual OrdemDesmontagem Criar() {
			return new OrdemDesmontagem(
				this.Numero,
				this.dataHoraEmissao,
				this.Descricao,
				this.Quantidade,
				this.FichaTecnicaProdutoReferencia,
				this.FichaTecnicaProdutoDescricao,
				this.Observacao,
				this.EmpresaReferencia,
				this.NomeUsuario,
				this.Versao,
				this.Id
			);
		}
	}
}
