/*
 * Segmentacao entity stored in the SegmentacaoItens collection; its constructor sets state fields,
 * checks Descricao with AssertionConcern, then passes its words to AdicionarInformacaoPesquisa.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes
{
    [CollectionName("SegmentacaoItens")]
    public class Segmentacao : Core.Entity
    {
        public virtual string Descricao { get; protected set; }

        public Segmentacao(string descricao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
        {
            this.Ativo = ativo;
            this.Versao = versao;
            this.Id = id;

            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(this.Descricao), this.GetType().Name));

            this.Descricao = descricao;

            // Descricao is split only after the check, on whitespace since the separator is null:
            // "a  b" gives "a", "", "b", with the empty entry kept.
            this.AdicionarInformacaoPesquisa(this.Descricao.Split((char[])null));
        }

        public Segmentacao()
        {
        }
    }
}
