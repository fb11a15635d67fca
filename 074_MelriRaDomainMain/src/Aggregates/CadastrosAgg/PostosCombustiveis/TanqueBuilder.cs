/*
 * Gathers Tanque constructor arguments through chained setters and builds the entity in Criar,
 * adding Ativo, Versao and Id inherited from FactoryEntityBase. The builder itself checks nothing,
 * so all validation happens in the Tanque constructor.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public class TanqueBuilder : FactoryEntityBase<TanqueBuilder>
    {
		private ObjectId _empresaReferencia;
		private int _numero;
		private string _descricao;
		private decimal _capacidadeNominal;
		private IEnumerable<Bomba> _bombas;

		public virtual TanqueBuilder SetarEmpresaReferencia(ObjectId empresaReferencia)
		{
			_empresaReferencia = empresaReferencia;
			return this;
		}

		public virtual TanqueBuilder SetarNumero(int numero)
		{
			_numero = numero;
			return this;
		}

		public virtual TanqueBuilder SetarDescricao(string descricao)
		{
			_descricao = descricao;
			return this;
		}

		public virtual TanqueBuilder SetarCapacidadeNominal(decimal capacidadeNominal)
		{
			_capacidadeNominal = capacidadeNominal;
			return this;
		}

		public virtual TanqueBuilder SetarBombas(IEnumerable<Bomba> bombas)
		{
			_bombas = bombas;
			return this;
		}

		/// <summary>
		/// Each call builds a new Tanque from the current fields and does not reset the builder.
		/// Leaving the company or number unset fails the constructor's checks.
		/// </summary>
		public virtual Tanque Criar()
		{
			return new Tanque(_empresaReferencia, _numero, _descricao, _capacidadeNominal, _bombas, Ativo, Versao, Id);
		}
    }
}
