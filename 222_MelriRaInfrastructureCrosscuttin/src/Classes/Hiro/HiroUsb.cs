/*
 * Hiro concentrator variant for USB. Unlike the serial and socket variants, it reads no
 * configuration and writes the USB type with all nine settings empty.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using Hiro.Enumeracoes;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Hiro
{
    public class HiroUsb : HiroDefault
    {
        public HiroUsb(IConcentradorComunicacao comunicacao)
            : base(comunicacao)
        {
            this.hiroDll.SetConfiguracoesNoRegistro(ETipoComunicacao.USB, new[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
        }
    }
}
