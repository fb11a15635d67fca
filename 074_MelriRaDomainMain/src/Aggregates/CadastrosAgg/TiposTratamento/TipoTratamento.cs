/*
 * Holds a treatment type with a required description and an active/version/id state. The
 * description's whitespace-separated words are stored as search data.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposTratamento
{
    [CollectionName("TiposTratamento")]
    public class TipoTratamento : Entity
    {
        public virtual string Descricao { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        /// <summary>
        /// SetAtivo applies the active flag, version and id before the description is validated.
        /// The description needs at least one character. Split with an empty separator array splits
        /// on whitespace, so "Anti Reflexo" adds the search words "Anti" and "Reflexo".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TipoTratamento(string descricao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
        {
            SetAtivo(ativo, versao, id);
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));

            Descricao = descricao;

            AdicionarInformacaoPesquisa(Descricao.Split(new char[] { }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TipoTratamento()
        {
        }
    }
}
