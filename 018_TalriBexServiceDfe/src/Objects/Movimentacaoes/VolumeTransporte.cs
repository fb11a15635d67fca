/*
 * Copies one transported-volume group: count, kind, brand, numbering, and net and gross weight.
 * Values are taken as given, with no check of the weights or the count.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    public class VolumeTransporte
    {
        public VolumeTransporte(Vol vol)
        {
            Quantidade = vol.qVol;
            Especie = vol.esp;
            Marca = vol.marca;
            Numero = vol.nVol;
            PesoLiquido = vol.pesoL;
            PesoBruto = vol.pesoB;
        }

        public int Quantidade { get; private set; }
        public string Especie { get; private set; }
        public string Marca { get; private set; }
        public string Numero { get; private set; }
        public decimal PesoLiquido { get; private set; }
        public decimal PesoBruto { get; private set; }
    }
}
