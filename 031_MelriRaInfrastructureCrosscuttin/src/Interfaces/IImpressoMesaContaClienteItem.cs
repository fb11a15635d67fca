/*
 * Contract for one line of the customer bill: code, description, quantity, unit and total prices,
 * time of inclusion, a cancellation flag and the line's add-ons.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Report.Interfaces
{
    public interface IImpressoMesaContaClienteItem
    {
        bool Cancelado { get; set; }
        string Codigo { get; set; }
        string Descricao { get; set; }
        decimal Quantidade { get; set; }
        decimal Unitario { get; set; }
        decimal Total { get; set; }
        DateTime DataHoraInclusao { get; set; }
        IEnumerable<IImpressoMesaContaClienteItemAdicional> Adicionais { get; set; }
    }
}
