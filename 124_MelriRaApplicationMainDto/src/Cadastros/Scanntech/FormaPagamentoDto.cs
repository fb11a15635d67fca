/*
 * Describes a payment method with code strings and a list of bins, all starting empty. It also
 * builds a display phrase from the description.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Scanntech
{
    public class FormaPagamentoDto
    {
        public string Descricao { get; set; } = string.Empty;
        public string CodigoTipoPagamento { get; set; } = string.Empty;
        public string CodigoCartao { get; set; } = string.Empty;
        public string CodigoMoeda { get; set; } = string.Empty;
        public IEnumerable<string> Bins { get; set; } = new List<string>();
        /// <summary>
        /// This is built again on each read. With an empty Descricao it yields "Pagando com "
        /// followed by nothing.
        /// </summary>
        public string FormaPagamentoToText => $"Pagando com {Descricao}";
    }
}
