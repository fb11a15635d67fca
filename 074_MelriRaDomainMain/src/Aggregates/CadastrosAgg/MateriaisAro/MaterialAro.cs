/*
 * Holds a material record with a required description; the description's words are also stored as
 * search data for the entity.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MateriaisAro
{
    [CollectionName("MateriaisAro")]
    public class MaterialAro : EntityBase
    {
        public virtual string Descricao {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; 
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; 
        }

        /// <summary>
        /// Id is set before the description is checked. The description must have at least one
        /// character. An empty separator array makes Split break on whitespace, so "Aro Metal" adds
        /// the search words "Aro" and "Metal".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MaterialAro(string descricao, ObjectId id = default(ObjectId))
        {
            Id = id;
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));

            Descricao = descricao;
            AdicionarInformacaoPesquisa(Descricao.Split(new char[] { }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MaterialAro()
        {
        }
    }
}
