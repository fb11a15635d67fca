/*
 * Segmentation type made of a single description. The main constructor requires a description at
 * least one character long and adds its words as search terms. The parameterless constructor skips
 * both steps.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MoreLinq;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao
{
    [CollectionName("TipoSegmentacoes")]
    public class TipoSegmentacao : Entity
    {
        public TipoSegmentacao(string descricao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            :base(ativo, versao, id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
               string.Format(Messages.exception_Invalido, nameof(Descricao), GetType().Name));

            Descricao = descricao;

            // Split() with no arguments splits on whitespace, so "Varejo Regional" adds the two
            // terms "Varejo" and "Regional".
            AdicionarInformacaoPesquisa(this.Descricao.Split());
        }

        public virtual string Descricao { get; protected set; }

        public TipoSegmentacao()
        {
        }

    }
}
