/*
 * Picks the pin pad implementation. Without an argument it always yields ShipayDefault; with one,
 * GerenciadorPixPinPad.Shipay yields ShipayPix7 and any other value falls back to ShipayDefault.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.PixPinPad.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes.Shipay
{
    public class Shipay : IPixPinPadGerenciadorFactory
    {
        public IPixPinPad CriarGerenciador()
        {
            return new ShipayDefault();
        }

        public IPixPinPad CriarGerenciador(GerenciadorPixPinPad gerenciador)
        {
            if (gerenciador == GerenciadorPixPinPad.Shipay)
            {
                return new ShipayPix7();
            }
            else
            {
                return new ShipayDefault();
            }
        }
    }
}
