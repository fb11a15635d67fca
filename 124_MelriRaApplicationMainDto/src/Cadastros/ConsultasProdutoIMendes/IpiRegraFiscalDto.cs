/*
 * Holds the IPI rule of a fiscal group and derives a comparison key from it.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes
{
    public class IpiRegraFiscalDto
    {
        public string CstEntrada { get; set; } = string.Empty;

        public string CstSaida { get; set; } = string.Empty;

        public decimal Percentual { get; set; }

        public string CodigoEnquadramento { get; set; } = string.Empty;

        public string Ex { get; set; } = string.Empty;

        /// <summary>
        /// Concatenates CstSaida, Percentual in current-culture formatting and CodigoEnquadramento
        /// passed through the helper with 3 and '0'; CstEntrada and Ex are left out, so rules
        /// differing only there share a key.
        /// </summary>
        public string ChaveIpi
        {
            get => $"{CstSaida}" +
                   $"{Percentual}" +
                   $"{CodigoEnquadramento.PreencherComCaractereEsquerda(3, '0')}";
        }

    }
}
