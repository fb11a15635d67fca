/*
 * Holds the address of one nozzle: the concentrator it belongs to plus the pump and nozzle
 * numbers, all fixed at construction.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio
{
    public class GalvolioBico : IGalvolioBico
    {
        public IGalvolioConcentrador Concentrador { get; }
        public byte NumeroBomba { get; }
        public byte NumeroBico { get; }

        public GalvolioBico(IGalvolioConcentrador concentrador, byte numeroBomba, byte numeroBico)
        {
            Concentrador = concentrador;
            NumeroBomba = numeroBomba;
            NumeroBico = numeroBico;
        }
    }
}
