/*
 * Holds volume data as flat, settable properties with no nested objects, no KnownType attribute
 * and no Null subtype. The three strings start empty, and Quantidade, PesoLiquido and PesoBruto
 * start at zero.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class VolumeRomaneioCargaRelatorioDto
    {
        string _especie = string.Empty;
        string _marca = string.Empty;
        string _numeracao = string.Empty;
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
