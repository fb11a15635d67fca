/*
 * Concrete sync record with no members of its own. It is always created as synchronized, with
 * ObjectId.Empty as the company reference and the local current time as its date.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoDominio
{
    public class ParcelasSincronizacaoZenrizoDominio : ObjetoZenrizoDominio
    {

        /// <summary>
        /// The base constructor also sets the status to Incluir, so a new instance is synchronized
        /// and in the Incluir state together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParcelasSincronizacaoZenrizoDominio() : base(true, ObjectId.Empty, DateTime.Now)
        {
        }
    }
}
