/*
 * Converts a ModalidadeFrete value into single-letter freight codes for two output layouts. Both
 * methods group the same enum values the same way but use different letters, and each returns
 * string.Empty for any value it does not list.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    public static class HelperFrete
    {
        public static string ObterFrete(this ModalidadeFrete modalidadeFrete)
        {
            switch (modalidadeFrete)
            {
                case ModalidadeFrete.ContratacaoPorContaERemetente:
                case ModalidadeFrete.ContratacaoPorContaERemetenteCteSimplificado:
                    return "D";
                case ModalidadeFrete.ContratacaoPorContaEDestinatario:
                case ModalidadeFrete.SemFrete:
                    return "N";
                case ModalidadeFrete.PorContaDoEmissorDoCte:
                case ModalidadeFrete.ContratacaoPorContaETomador:
                    return "R";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Same grouping as ObterFrete, except that SemFrete ("S") and
        /// ContratacaoPorContaEDestinatario ("T") get separate letters here, where ObterFrete gives
        /// both "N".
        /// </summary>
        public static string ObterFreteCtc(this ModalidadeFrete modalidadeFrete)
        {
            switch (modalidadeFrete)
            {
                case ModalidadeFrete.ContratacaoPorContaERemetente:
                case ModalidadeFrete.ContratacaoPorContaERemetenteCteSimplificado:
                    return "F";
                case ModalidadeFrete.PorContaDoEmissorDoCte:
                case ModalidadeFrete.ContratacaoPorContaETomador:
                    return "C";
                case ModalidadeFrete.SemFrete:
                    return "S";
                case ModalidadeFrete.ContratacaoPorContaEDestinatario:
                    return "T";
            }

            // Reached only by enum values without a case above, because the switch has no default
            // branch.
            return String.Empty;
        }
    }
}
