/*
 * A do-nothing IPixPinPad whose three methods are virtual, so subclasses override only the calls
 * they need.
 */
using MelriRa.Infrastructure.Crosscutting.PixPinPad.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes
{
    public class PixPinPadDefault : IPixPinPad
    {
        public virtual void InicializaPinPad()
        { }
        public virtual void ApresentaQrCode(String qrCode)
        { }

        public virtual void DesconectarPinPad()
        { }
    }
}
