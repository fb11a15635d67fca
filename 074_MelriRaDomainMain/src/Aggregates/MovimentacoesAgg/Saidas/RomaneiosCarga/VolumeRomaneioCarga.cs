/*
 * Builder-style holder that pairs a Volume with the ObjectId of the movement it refers to. Criar
 * returns an empty instance, and ComMovimentacaoReferencia and ComVolume fill that instance in
 * place and return it. Build then copies the two values into a fresh instance through the checking
 * constructor.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga
{
    public class VolumeRomaneioCarga
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private VolumeRomaneioCarga()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private VolumeRomaneioCarga(ObjectId movimentacaoreferencia, Volume volume)
        {
            // Only Volume is asserted non-null, while the reference is a struct and is taken as
            // is. Because Build uses this constructor, a builder that never got ComVolume fails
            // here rather than in Criar.
            AssertionConcern.AssertArgumentNotNull(volume, string.Format(Resources.Messages.exception_NaoPodeSerNulo, nameof(Volume), GetType().Name));
            MovimentacaoReferencia = movimentacaoreferencia;
            Volume = volume;
        }

        public virtual ObjectId MovimentacaoReferencia { get; protected set; }

        public virtual Volume Volume { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual VolumeRomaneioCarga Build()
        {
            // Returns a new object, so later ComVolume calls on the builder do not alter an
            // instance that was already built.
            return new VolumeRomaneioCarga(MovimentacaoReferencia, Volume);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static VolumeRomaneioCarga Criar()
        {
            return new VolumeRomaneioCarga();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual VolumeRomaneioCarga ComMovimentacaoReferencia(string movimentacaoreferencia)
        {
            MovimentacaoReferencia = HelperObjectId.TryParseReferencia(movimentacaoreferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual VolumeRomaneioCarga ComVolume(Volume volume)
        {
            Volume = volume;
            return this;
        }
    }
}
