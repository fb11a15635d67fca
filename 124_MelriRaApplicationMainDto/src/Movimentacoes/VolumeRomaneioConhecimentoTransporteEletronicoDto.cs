/*
 * Wraps a single VolumeDto, initialised to a VolumeDtoNull so that Volume is non-null until it is
 * assigned. The Null subclass, registered through KnownType for DataContractSerializer, returns a
 * fresh VolumeDtoNull on every read.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(VolumeRomaneioConhecimentoTransporteEletronicoDtoNull))]
    public class VolumeRomaneioConhecimentoTransporteEletronicoDto
    {
        VolumeDto _volume = new VolumeDtoNull();

        public virtual VolumeDto Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }
    }

    public class VolumeRomaneioConhecimentoTransporteEletronicoDtoNull : VolumeRomaneioConhecimentoTransporteEletronicoDto
    {
        public override VolumeDto Volume
        {
            get
            {
                return new VolumeDtoNull();
            }
        }
    }
}
