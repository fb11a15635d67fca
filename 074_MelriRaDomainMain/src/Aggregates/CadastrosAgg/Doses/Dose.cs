/*
 * Defines a dose entity, tagged with collection name "Doses", whose constructor requires a
 * description of at least one character and then passes its words to the base entity's search
 * information.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Doses
{
    [CollectionName("Doses")]
    public class Dose : EntityBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dose(string descricao, ObjectId id = default(ObjectId)) : base(id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));

            Descricao = descricao;
            // Split() with no arguments breaks on whitespace, so "10 mg" gives "10" and "mg", and
            // repeated spaces give empty entries.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dose()
        {
        }

        public virtual string Descricao { get; protected set; }
    }
}
