/*
 * Adapts any IPixPinPadGerenciadorFactory into an IPixPinPad. Each constructor builds a new T and
 * asks it once for a pin pad implementation, and every interface call is then forwarded unchanged
 * to that object. The parameterless constructor leaves the choice to T's default, and the other
 * passes the requested GerenciadorPixPinPad along.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.PixPinPad.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes
{
    public class PinPadGerenciadorFactory<T> : IPixPinPad
        where T : IPixPinPadGerenciadorFactory, new()
    {
        private readonly T _fabrica;
        private readonly IPixPinPad _pinPad;

        public PinPadGerenciadorFactory()
        {
            _fabrica = new T();

            _pinPad = _fabrica.CriarGerenciador();
        }

        public PinPadGerenciadorFactory(GerenciadorPixPinPad gerenciador)
        {
            _fabrica = new T();

            _pinPad = _fabrica.CriarGerenciador(gerenciador);
        }

        public void InicializaPinPad()
        {
            _pinPad.InicializaPinPad();
        }

        public void ApresentaQrCode(String qrCode)
        {
            _pinPad.ApresentaQrCode(qrCode);
        }

        public void DesconectarPinPad()
        {
            _pinPad.DesconectarPinPad();
        }
    }
}
