/*
 * Holds one printed bill line: code, description, quantity, unit price, total, inclusion time, a
 * cancelled flag and its add-ons. Total is stored as set and is not derived from Quantidade and
 * Unitario.
 */
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class ImpressoMesaContaClienteItem : IImpressoMesaContaClienteItem
    {
        public bool Cancelado { get; set; }

        public string Codigo { get; set; }

        public string Descricao { get; set; }

        public decimal Quantidade { get; set; }

        public decimal Unitario { get; set; }

        public decimal Total { get; set; }

        public DateTime DataHoraInclusao { get; set; }

        public IEnumerable<IImpressoMesaContaClienteItemAdicional> Adicionais { get; set; }
    }
}
