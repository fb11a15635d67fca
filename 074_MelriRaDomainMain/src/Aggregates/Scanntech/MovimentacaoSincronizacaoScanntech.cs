/*
 * Sync record for a single fiscal movement that extends ObjetoScanntechBase with its reference,
 * number, total and cancel flag. The setters are protected, so only this class hierarchy can
 * assign them.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.Scanntech
{
    public class MovimentacaoSincronizacaoScanntech : ObjetoScanntechBase
    {
        [Index("Referencia")]
        public virtual ObjectId Referencia { get; protected set; }
        public virtual bool Cancelada { get; protected set; }
        public virtual decimal Total { get; protected set; }
        public virtual long Numero { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MovimentacaoSincronizacaoScanntech()
        {
        }
    }
}
