/*
 * Adds nothing to ShipayDefault; the factory returns it for GerenciadorPixPinPad.Shipay.
 */
namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes.Shipay
{
    public class ShipayPix7 : ShipayDefault
    {
    }
}
