/*
 * Models a fuel tank stored in the "Tanques" collection: a company ObjectId, a number, a
 * description, a nominal capacity and its pumps. The constructor validates the arguments, assigns
 * the properties, computes Hash from a ChavePaf built over the instance, and registers search
 * terms. Hash changes only in the constructor, RecriarChavePaf and ValidarChavePaf.
 * AtualizarLacres and SetarInformacoesBombas change the pumps but leave Hash as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
	[CollectionName("Tanques")]
	public class Tanque : Entity, IEntityEmpresa, IHash, IEntityPaf<Tanque>
	{
		public Tanque(ObjectId empresaReferencia, int numero, string descricao, decimal capacidadeNominal, IEnumerable<Bomba> bombas, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(ativo, versao, id)
		{
			// Rejects a default or empty company id, a number of zero or less, an empty
			// description and an empty pump list; capacidadeNominal is stored unchecked.
			AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));
			AssertionConcern.AssertArgumentFalse(numero <= 0, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));
			AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
			AssertionConcern.AssertArgumentTrue(bombas.Any(), string.Format(Messages.exception_Invalido, "Bombas", GetType().Name));
			EmpresaReferencia = empresaReferencia;
			Numero = numero;
			Descricao = descricao;
			CapacidadeNominal = capacidadeNominal;
			Bombas = bombas;
			// Runs only after every property is assigned, because ChavePaf is built from this
			// instance.
			SetarChavepaf();
			this.AdicionarInformacaoPesquisa(numero.ToString());
			// Split() with no arguments splits on whitespace, so "Tanque Diesel S10" adds three
			// terms.
			this.AdicionarInformacaoPesquisa(descricao.Split());
			// Adds the search terms of each pump's manufacturer, so every pump needs a Fabricante
			// here.
			this.AdicionarInformacaoPesquisa(bombas.SelectMany(x => x.Fabricante.InformacoesPesquisa).ToListEmptyWhenNull());
		}

		[Index("EmpresaReferencia")]
		public virtual ObjectId EmpresaReferencia { get; protected set; }

		public virtual int Numero { get; protected set; }

		public virtual string Descricao { get; protected set; }

		public virtual decimal CapacidadeNominal { get; protected set; }

		public virtual IEnumerable<Bomba> Bombas { get; protected set; }

        public virtual string Hash { get; protected set; }

		public virtual void SetarChavepaf()
		{
			Hash = new ChavePaf<Tanque, ChavePafTanqueLayout>(this).Hash;
		}

		/// <summary>
		/// Builds the key from the given tank, which need not be this one. It overwrites this Hash
		/// only when that key is not valid; a valid key leaves Hash unchanged.
		/// </summary>
		public virtual void ValidarChavePaf(Tanque tanque)
		{
			var chavePafCalculada = new ChavePaf<Tanque, ChavePafTanqueLayout>(tanque);
			if(!chavePafCalculada.IsValid)
			{
				Hash = chavePafCalculada.Hash;
			}
		}

		/// <summary>
		/// Passes the same manufacturer and nozzle collections to every pump, which picks out its
		/// own data.
		/// </summary>
		public virtual void SetarInformacoesBombas(IEnumerable<Pessoa> fabricantes, IEnumerable<Bico> bicos)
		{
			foreach (var bomba in Bombas)
			{
				bomba.SetarInformacoesBicos(fabricantes, bicos);
			}
		}

		public virtual Tanque AtualizarLacres(IEnumerable<LacreBomba> lacres, int numeroBomba)
		{
			// Updates only the first pump with that number. When none matches, FirstOrDefault
			// returns null and the call throws NullReferenceException.
			Bombas.FirstOrDefault(x => x.Numero == numeroBomba).AtualizarLacres(lacres);
			return this;
		}

		/// <summary>
		/// Builds a fresh key from the current state and reports its validity without touching
		/// Hash.
		/// </summary>
		public virtual bool IsChavePafValida()
		{
            var chavePaf = new ChavePaf<Tanque, ChavePafTanqueLayout>(this);
            return chavePaf != null && chavePaf.IsValid;
		}

		/// <summary>
		/// Fluent form of SetarChavepaf, for use after changes made through other methods.
		/// </summary>
		public virtual Tanque RecriarChavePaf()
		{
			SetarChavepaf();
			return this;
		}
	}
}
