/*
 * Concentrator identified by its mab number, exposed as Numero and fixed at construction.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio
{
    public class GalvolioConcentradorIdCode : IGalvolioConcentrador
    {
        public byte Numero { get; }

        public GalvolioConcentradorIdCode(byte mab)
        {
            Numero = mab;
        }
    }
}
