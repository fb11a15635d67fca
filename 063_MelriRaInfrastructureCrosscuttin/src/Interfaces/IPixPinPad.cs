/*
 * Pin pad contract: initialize, show a QR payload, disconnect.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Interfaces
{
    public interface IPixPinPad
    {
        void InicializaPinPad();
        void ApresentaQrCode(String qrCode);
        void DesconectarPinPad();
    }
}
