/*
 * Repeats the flat shape of VolumeRomaneioCargaRelatorioDto without the movement reference:
 * settable Quantidade, Especie, Marca, Numeracao, PesoLiquido and PesoBruto.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class VolumeRomaneioConhecimentoTransporteEletronicoRelatorioDto
    {
        string _especie = string.Empty;
        string _marca = string.Empty;
        string _numeracao = string.Empty;
        /// <summary>
        /// Auto-properties without initializers start at their type defaults, 0 for int and 0m for
        /// decimal, while the string fields above start as empty strings rather than null.
        /// </summary>
        public virtual int Quantidade { get; set; }
        public virtual string Especie
        {
            get { return _especie; }
            set { _especie = value; }
        }

        public virtual string Marca
        {
            get { return _marca; }
            set { _marca = value; }
        }

        public virtual string Numeracao
        {
            get { return _numeracao; }
            set { _numeracao = value; }
        }

        public virtual decimal PesoLiquido { get; set; }
        public virtual decimal PesoBruto { get; set; }
    }
}
