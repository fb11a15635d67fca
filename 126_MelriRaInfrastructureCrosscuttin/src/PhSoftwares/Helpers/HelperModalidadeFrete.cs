/*
 * Translates the freight-mode enum into the integer code written in PhSoftwares records.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers
{
    public static class HelperModalidadeFrete
    {
        public static int ObterCodigo(ModalidadeFrete modalidadeFrete)
        {
            switch (modalidadeFrete)
            {
                case ModalidadeFrete.Remetente:
                    return 1;
                case ModalidadeFrete.Destinatario:
                    return 2;
                case ModalidadeFrete.Terceiros:
                    return 4;
                case ModalidadeFrete.TransporteProprioRemetente:
                    return 5;
                case ModalidadeFrete.TransporteProprioDestinatario:
                    return 6;
                case ModalidadeFrete.Desconhecido:
                    return 0;
                // Every enum value without its own case falls here and gets 3, while Desconhecido
                // is mapped explicitly to 0. A new enum member therefore silently becomes 3 unless
                // a case is added.
                default:
                    return 3;
            }
        }
    }
}
