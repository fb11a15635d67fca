/*
 * Animal record, stored in the collection named by the attribute, with its owner, species, breed,
 * life data and history lists. The main constructor checks custom fields, normalises the name and
 * image, and builds search terms. Those terms come from the id, the words of the name, the owner
 * id, each custom field and the owner's own search terms. The owner is kept only by id in
 * PessoaReferencia. The Pessoa navigation property stays empty until SetarPessoa resolves it from
 * a list of loaded people. The setters return the same instance so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EspeciesAnimais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RacasAnimais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
	[CollectionName("Animais")]
	public class Animal : Entity
	{
		/// <summary>
		/// Person given to the constructor, read only for its search terms. It is separate from the
		/// Pessoa property, which the constructor never fills.
		/// </summary>
		private Pessoa _pessoa;

		public virtual string Nome { get; protected set; }

		public virtual bool Edicao { get; protected set; }

		public virtual byte[] Imagem { get; protected set; }

		public virtual Pessoa Pessoa { get; protected set; }

		public virtual string Telefone { get; protected set; }

		public virtual ObjectId PessoaReferencia { get; protected set; }

		public virtual DateTime DataNascimento { get; protected set; }

		/// <summary>
		/// Derived from DataNascimento in the constructor and not updated anywhere else here.
		/// </summary>
		public virtual int MesNascimento { get; protected set; }

		public virtual string Microchip { get; protected set; }

		public virtual string Observacao { get; protected set; }

		public virtual EspecieAnimal EspecieAnimal { get; protected set; }

		public virtual RacaAnimal RacaAnimal { get; protected set; }

		public virtual GeneroAnimal Sexo { get; protected set; }

		public virtual bool Vivo { get; protected set; }

		public virtual bool Castrado { get; protected set; }

		public virtual IEnumerable<Pesagem> Pesagens { get; protected set; }

		public virtual IEnumerable<Vacinacao> Vacinacoes { get; protected set; }

		public virtual IEnumerable<Consulta> Consultas { get; protected set; }

		public virtual IEnumerable<Receituario> Receituarios { get; protected set; }

		public virtual IEnumerable<Impresso> Impressos { get; protected set; }

		public virtual IEnumerable<ICampoPersonalizado> CamposPersonalizado { get; protected set; }

		public virtual DateTime DataUltimaEdicao { get; protected set; }

		/// <summary>
		/// Joins the species description, sex description, age and latest weight with commas, and
		/// skips missing parts. For example, with no species, no birth date and one weighing of 12,
		/// the result is the sex description followed by ", 12 KG". The weight is taken from the
		/// last item in the sequence's order.
		/// </summary>
		public virtual string AnimalToText
			=>
				$"{(EspecieAnimal != null ? $"{EspecieAnimal.Descricao}, " : $"")}{Sexo.RetornarDescricao()}{(DataNascimento != DateTime.MinValue ? $", {Calculos.CalcularIdade(DataNascimento)}" : $"")}{(Pesagens.Any() ? $", {Pesagens.LastOrDefault().Peso} KG" : $"")}";

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Animal(string nome,
			byte[] imagem,
			Pessoa pessoa,
			string telefone,
			DateTime dataNascimento,
			string microchip,
			string observacao,
			EspecieAnimal especieAnimal,
			RacaAnimal racaAnimal,
			GeneroAnimal sexo,
			bool vivo,
			bool castrado,
			IEnumerable<Pesagem> pesagens,
			IEnumerable<Vacinacao> vacinacoes,
			IEnumerable<Consulta> consultas,
			IEnumerable<Receituario> receituarios,
			IEnumerable<Impresso> impressos,
			bool edicao,
			DateTime dataEdicao,
			IEnumerable<ICampoPersonalizado> camposPersonalizado = null,
			bool ativo = true, TimeSpan versao = default(TimeSpan),
			ObjectId id = default(ObjectId))
			: base(ativo: ativo, versao: versao, id: id)
		{
			// A null argument becomes an empty list, so the duplicate check and the later Any call
			// work without null handling.
			var query = camposPersonalizado.ToListEmptyWhenNull();

			// Two custom fields with the same TipoPersonalizado are rejected before any property
			// is assigned.
			AssertionConcern.AssertArgumentFalse(
				query.GroupBy(x => x.TipoPersonalizado).Any(x => x.Count() > 1),
				"Campos personalizados com tipo duplicado.");

			_pessoa = pessoa;
			Nome = nome.Trim();
			// A null image and a zero-length image both end up stored as null.
			Imagem = imagem ?? new byte[0];

			if (Imagem.Length == 0)
				Imagem = null;

			// Only the owner's id is kept here. The pessoa argument must be non-null, because it
			// is read here and again at the end.
			PessoaReferencia = pessoa.Id;
			Telefone = telefone;
			DataNascimento = dataNascimento;
			MesNascimento = dataNascimento.Month;
			Observacao = observacao;
			Microchip = microchip;
			EspecieAnimal = especieAnimal;
			RacaAnimal = racaAnimal;
			Sexo = sexo;
			Vivo = vivo;
			Castrado = castrado;
			Pesagens = pesagens;
			Vacinacoes = vacinacoes;
			Consultas = consultas;
			Receituarios = receituarios;
			Impressos = impressos;
			Edicao = edicao;
			DataUltimaEdicao = dataEdicao;

			// Adds the Id value as it stands at construction time.
			// AdicionarAnimalReferenciaInformacaoPesquisa can add it again later.
			AdicionarInformacaoPesquisa(Id.ToString());
			// Split with no arguments breaks the untrimmed name on whitespace, so each word
			// becomes its own search term.
			AdicionarInformacaoPesquisa(nome.Split());

			// An unset or empty owner id is not added as a search term.
			if (!pessoa.Id.IsDefaultOrEmpty())
				AdicionarInformacaoPesquisa(pessoa.Id.ToStringOrEmpty());

			// When no custom fields are given, CamposPersonalizado is left null rather than empty.
			if (query.Any())
			{
				CamposPersonalizado = query;

				foreach (var campoPersonalizado in CamposPersonalizado)
					AdicionarInformacaoPesquisa(campoPersonalizado.InformacaoPesquisa.Split());
			}

			// Merges the owner's search terms so that searching for the owner also finds the
			// animal.
			AdicionarInformacaoPesquisa(_pessoa.InformacoesPesquisa);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Animal()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void SetarVersao(TimeSpan versao)
		{
			Versao = versao;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Animal SetarPessoa(params Pessoa[] pessoas)
		{
			// Uses the first person whose Id equals PessoaReferencia. Pessoa becomes null when
			// none match or when no people are passed.
			Pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(PessoaReferencia));
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Animal SetarVivo(bool vivo)
		{
			Vivo = vivo;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Animal SetarPesagens(IEnumerable<Pesagem> pesagens)
		{
			// Replaces the whole list, which changes the weight shown by AnimalToText.
			Pesagens = pesagens;
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void AdicionarAnimalReferenciaInformacaoPesquisa()
		{
			// Adds the current Id as a search term. This is useful when Id was assigned after the
			// constructor ran.
			AdicionarInformacaoPesquisa(Id.ToString());
		}
	}
}
