/*
 * Contract-type entity stored in the "TiposContrato" collection. Criar returns an empty instance,
 * and the Com methods fill it fluently. Build then makes a new instance through the validating
 * constructor, which checks the description and records search terms.
 */
using System;
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.TiposContrato
{
	using MelriRa.Infrastructure.Crosscutting.Attribute;
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MelriRa.Domain.Core;
	using MongoDB.Bson;
	using msg = MelriRa.Domain.Main.Resources.Messages;
	[CollectionName("TiposContrato")]
	public class TipoContrato : Entity
	{
		string descricao;
		TipoContrato() { }
		TipoContrato(string descricao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
			: base(ativo, versao, id)
		{
			// The description must be at least one character long.
			AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(msg.exception_Invalido, nameof(Descricao), GetType().Name));
			Descricao = descricao;
			AdicionarInformacaoPesquisa();
		}
		public virtual void AdicionarInformacaoPesquisa()
		{
			// An empty separator array splits on whitespace, so "Contrato de locação" gives three
			// search terms.
			AdicionarInformacaoPesquisa((Descricao.Split(new char[] { })));
		}
		public virtual void RecriarInformacaoPesquisa()
		{
			// Existing search data is cleared before terms are rebuilt from the current Descricao.
			base.LimparInformacoesPesquisa();
			AdicionarInformacaoPesquisa();
		}
		public virtual string Descricao
		{
			get { return this.descricao; }
			protected set { this.descricao = value; }
		}
		public static TipoContrato Criar()
		{
			return new TipoContrato();
		}
		public virtual TipoContrato ComId(string id)
		{
			// If the id does not parse, Id becomes the default ObjectId.
			ObjectId.TryParse(id, out ObjectId objectId);
			Id = objectId;
			return this;
		}
		public virtual TipoContrato ComVersao(TimeSpan versao)
		{
			Versao = versao;
			return this;
		}
		public virtual TipoContrato ComAtivo(bool ativo)
		{
			Ativo = ativo;
			return this;
		}
		public virtual TipoContrato ComDescricao(string descricao)
		{
			Descricao = descricao;
			return this;
		}
		public virtual TipoContrato Build()
		{
			// Validation and search terms apply only to the new object returned here, not to the
			// builder instance.
			return new TipoContrato(Descricao, Ativo, Versao, Id);
		}
	}
}
