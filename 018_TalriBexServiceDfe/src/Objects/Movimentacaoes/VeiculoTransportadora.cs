/*
 * Copies a transport vehicle's plate, state and RNTC registration from a VeicTransp group. The
 * RNTC value is stored in the Antt property.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    public class VeiculoTransportadora
    {
        public VeiculoTransportadora(VeicTransp veicTransp)
        {
            Placa = veicTransp.placa;
            Uf = veicTransp.UF;
            Antt = veicTransp.RNTC;
        }

        public string Placa { get; private set; }

        public string Uf { get; private set; }

        public string Antt { get; private set; }
    }
}
