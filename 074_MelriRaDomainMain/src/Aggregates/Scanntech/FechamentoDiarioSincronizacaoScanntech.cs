/*
 * Daily closing sync record that adds no members to ObjetoScanntechBase. Its full constructor
 * forwards everything to the base, and versao and id default to a zero TimeSpan and a default
 * ObjectId when omitted.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.Scanntech
{
    public class FechamentoDiarioSincronizacaoScanntech : ObjetoScanntechBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FechamentoDiarioSincronizacaoScanntech(bool sincronizado, ObjectId empresaReferencia, DateTime data, int numeroPdv, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(sincronizado, empresaReferencia, data, numeroPdv, versao, id)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FechamentoDiarioSincronizacaoScanntech()
        {
        }
    }
}
