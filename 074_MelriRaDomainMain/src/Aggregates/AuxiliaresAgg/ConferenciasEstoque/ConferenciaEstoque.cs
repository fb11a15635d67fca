/*
 * Represents a stock count for a company, stored in the "ConferenciasEstoque" collection, with the
 * counting user, a timestamp and the counted items. An instance is made either through the full
 * constructor, which checks the company and the items, or through Criar and the fluent Com setters
 * followed by Build, which passes the collected values into that same constructor. AjustarItens
 * loads the company products referenced by invalid items and hands that list to every item so it
 * can create its stock entries.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConferenciasEstoque
{
	[CollectionNameAttribute("ConferenciasEstoque")]
	public class ConferenciaEstoque : Entity, IEntityEmpresa
	{
		#region Property and Constructors

		/// <summary>
		/// Parameterless starting point used by Criar; it runs no checks, so the fluent setters can
		/// fill fields in any order.
		/// </summary>
		public ConferenciaEstoque()
		{
		}

		public ConferenciaEstoque(ObjectId empresaReferencia, string descricao, ObjectId usuarioReferencia, string usuarioNome, DateTime dataHoraConferencia, IEnumerable<ItemConferenciaEstoque> itens, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(ativo, versao, id)
		{
			// Both checks run before any field is set, so a default company id or a null item list
			// stops construction; the user reference and the name are not checked.
			AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, nameof(EmpresaReferencia), this.GetType().Name));
			AssertionConcern.AssertArgumentFalse(itens == null, string.Format(Messages.exception_NaoPodeSerNulo, nameof(itens), this.GetType().Name));

			// An empty or null description is replaced by the fixed default text.
			this.Descricao = descricao.IsNullOrEmpty() ? "Gerado através do aplicativo coletor de dados" : descricao;
			this.EmpresaReferencia = empresaReferencia;
			this.UsuarioReferencia = usuarioReferencia;
			this.UsuarioNome = usuarioNome;
			this.DataHoraConferencia = dataHoraConferencia;
			this.Itens = itens;

			// Adds the user name and only the date part, as day/month/year, to the search
			// information, so the time of day is not searchable.
			this.AdicionarInformacaoPesquisa(usuarioNome);
			this.AdicionarInformacaoPesquisa(DataHoraConferencia.Date.ToString("dd/MM/yyyy"));
		}

		public virtual ObjectId EmpresaReferencia { get; protected set; }

		public virtual string Descricao { get; protected set; }

		public virtual ObjectId UsuarioReferencia { get; protected set; }

		public virtual string UsuarioNome { get; protected set; }

		public virtual DateTime DataHoraConferencia { get; protected set; }

		public virtual IEnumerable<ItemConferenciaEstoque> Itens { get; protected set; }

		/// <summary>
		/// An empty item list counts as valid; a null list, possible only on the parameterless
		/// path, makes All throw.
		/// </summary>
		public virtual bool Valido => this.Itens.All(x => x.Valido);

		#endregion Property and Constructors

		#region Build

		public static ConferenciaEstoque Criar() => new ConferenciaEstoque();

		public virtual ConferenciaEstoque ComEmpresaReferencia(string empresaReferencia)
		{
			this.EmpresaReferencia = empresaReferencia.TryParseReferencia();
			return this;
		}

		public virtual ConferenciaEstoque ComDescricao(string descricao)
		{
			this.Descricao = descricao;
			return this;
		}

		public virtual ConferenciaEstoque ComUsuarioReferencia(string usuarioReferencia)
		{
			// Unlike the company and id setters, ObjectId.Parse throws on a malformed string.
			this.UsuarioReferencia = ObjectId.Parse(usuarioReferencia);
			return this;
		}

		public virtual ConferenciaEstoque ComUsuario(string usuario)
		{
			this.UsuarioNome = usuario;
			return this;
		}

		public virtual ConferenciaEstoque ComDataHoraConferencia(DateTime dataHora)
		{
			this.DataHoraConferencia = dataHora;
			return this;
		}

		public virtual ConferenciaEstoque ComItens(IEnumerable<ItemConferenciaEstoque> itens)
		{
			this.Itens = itens;
			return this;
		}

		public virtual ConferenciaEstoque ComAtivo(bool ativo)
		{
			this.Ativo = ativo;
			return this;
		}

		public virtual ConferenciaEstoque ComId(string id)
		{
			this.Id = id.TryParseReferencia();
			return this;
		}

		public virtual ConferenciaEstoque ComVersao(TimeSpan versao)
		{
			this.Versao = versao;
			return this;
		}

		/// <summary>
		/// Validation happens here, so a builder missing the company or items fails only at this
		/// call.
		/// </summary>
		public virtual ConferenciaEstoque Build()
		{
			return new ConferenciaEstoque(
				this.EmpresaReferencia,
				this.Descricao,
				this.UsuarioReferencia,
				this.UsuarioNome,
				this.DataHoraConferencia,
				this.Itens,
				this.Ativo,
				this.Versao,
				this.Id
			);
		}

		#endregion Build

		public virtual void AjustarItens(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
		{
			// Only invalid items' product references go into the repository query.
			var itensInvalidos = Itens.Where(x => !x.Valido).ToListEmptyWhenNull();

			var produtosServicosEmpresa = produtoServicoEmpresaRepositoryRead.GetById(
				itensInvalidos.Select(x => x.ProdutoServicoEmpresaReferencia.TryParseReferencia()).ToArray());

			// Every item, valid or not, receives the products loaded for the invalid ones.
			foreach (var item in Itens)
			{
				item.CriarEstoques(produtosServicosEmpresa);
			}
		}
	}
}
