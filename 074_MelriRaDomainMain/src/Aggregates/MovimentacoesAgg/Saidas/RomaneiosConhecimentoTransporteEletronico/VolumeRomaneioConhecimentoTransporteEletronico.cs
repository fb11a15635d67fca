/*
 * Holds one Volume and is filled through a fluent builder. Call Criar for an empty instance, set
 * the volume with ComVolume, then call Build. Build copies the volume into a new instance through
 * the private constructor, which is the only place a null volume is rejected.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Model.Remotes.RomaneioConhecimentosTransporte;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico
{
    public class VolumeRomaneioConhecimentoTransporteEletronico
    {
        #region Constructors

        private VolumeRomaneioConhecimentoTransporteEletronico()
        {
        }

        private VolumeRomaneioConhecimentoTransporteEletronico(Volume volume)
        {
            // The only validation for this type, and it runs only when Build is called.
            AssertionConcern.AssertArgumentNotNull(volume, string.Format(Messages.exception_NaoPodeSerNulo, "Volume", GetType().Name));
            Volume = volume;
        }

        #endregion

        #region Properties

        public virtual Volume Volume { get; protected set; }

        #endregion

        #region Builder/Factory

        public virtual VolumeRomaneioConhecimentoTransporteEletronico Build()
        {
            // Returns a separate object, so the builder stays mutable and Build can be called
            // again.
            return new VolumeRomaneioConhecimentoTransporteEletronico(
                Volume);
        }

        public static VolumeRomaneioConhecimentoTransporteEletronico Criar() { return new VolumeRomaneioConhecimentoTransporteEletronico(); }

        public virtual VolumeRomaneioConhecimentoTransporteEletronico ComVolume(Volume volume)
        {
            // No check here: null is accepted until Build runs.
            Volume = volume;
            return this;
        }
        #endregion
    }
}
