/*
 * Concentrator identified by its slave number, exposed as Numero and fixed at construction.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio
{
    public class GalvolioConcentradorFcm : IGalvolioConcentrador
    {
        public byte Numero { get; }

        public GalvolioConcentradorFcm(byte slave)
        {
            Numero = slave;
        }
    }
}
