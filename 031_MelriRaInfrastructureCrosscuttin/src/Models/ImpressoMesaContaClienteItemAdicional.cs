/*
 * Holds one add-on and renders it as text only when Total is positive. Quantidade 2.5 and Total 7
 * give "+ 2.5x Descricao = 7.00", with separators following the current culture.
 */
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class ImpressoMesaContaClienteItemAdicional : IImpressoMesaContaClienteItemAdicional
    {
        public string Descricao { get; set; }

        public decimal Quantidade { get; set; }

        public decimal Total { get; set; }

        public string ToText => Total <= 0 ? string.Empty : $"+ {Quantidade:0.###}x {Descricao} = {Total:n2}";
    }
}
