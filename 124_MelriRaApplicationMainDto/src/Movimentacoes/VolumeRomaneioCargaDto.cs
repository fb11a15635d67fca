/*
 * Pairs a movement reference string with a VolumeDto, defaulting to an empty string and a
 * VolumeDtoNull. The Null subclass fixes both reads to those defaults and is registered through
 * KnownType for DataContractSerializer.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(VolumeRomaneioCargaDtoNull))]
    public class VolumeRomaneioCargaDto
    {
        string _movimentacaoReferencia = string.Empty;
        VolumeDto _volume = new VolumeDtoNull();

        public virtual string MovimentacaoReferencia
        {
            get { return _movimentacaoReferencia; }
            set { _movimentacaoReferencia = value; }
        }

        public virtual VolumeDto Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }
    }

    public class VolumeRomaneioCargaDtoNull : VolumeRomaneioCargaDto
    {
        public override string MovimentacaoReferencia
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A new VolumeDtoNull is created on each read, so two reads never return the same
        /// reference; compare contents rather than identity.
        /// </summary>
        public override VolumeDto Volume
        {
            get
            {
                return new VolumeDtoNull();
            }
        }
    }
}
