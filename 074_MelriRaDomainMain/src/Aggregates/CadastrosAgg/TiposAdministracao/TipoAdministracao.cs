/*
 * TipoAdministracao entity stored in the TiposAdministracao collection; unlike the Entity-based
 * types it derives from Core.EntityBase and its constructor takes only a description and an id,
 * setting no Ativo or Versao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposAdministracao
{
    [CollectionName("TiposAdministracao")]
    public class TipoAdministracao : Core.EntityBase
    {
        public virtual string Descricao { get; protected set; }

        public TipoAdministracao(string descricao, ObjectId id = new ObjectId())
        {
            this.Id = id;

            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(this.Descricao), this.GetType().Name));

            this.Descricao = descricao;

            // Whitespace-separated words of the checked description go to
            // AdicionarInformacaoPesquisa.
            this.AdicionarInformacaoPesquisa(this.Descricao.Split((char[])null));
        }

        public TipoAdministracao()
        {
        }
    }
}
