/*
 * Provides a VolumeDto whose Quantidade, Especie, Marca, Numeracao, PesoLiquido and PesoBruto
 * always read as zero or an empty string, so it can fill a VolumeDto slot that holds no real
 * volume.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class VolumeDtoNull : VolumeDto
    {
        /// <summary>
        /// Only getters are overridden, so setters inherited from VolumeDto may store a value, but
        /// reads here ignore it.
        /// </summary>
        public override int Quantidade
        {
            get
            {
                return 0;
            }
        }

        public override string Especie
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Marca
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Numeracao
        {
            get
            {
                return string.Empty;
            }
        }

        public override decimal PesoLiquido
        {
            get
            {
                return 0m;
            }
        }

        public override decimal PesoBruto
        {
            get
            {
                return 0m;
            }
        }
    }
}
