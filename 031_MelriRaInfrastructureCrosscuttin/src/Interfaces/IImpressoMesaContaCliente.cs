/*
 * Contract for the data of a customer bill for a table or room: issuer and customer
 * identification, table and bill numbers, item lines with their add-ons, and the money totals and
 * adjustments.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Report.Interfaces
{
    public interface IImpressoMesaContaCliente
    {
        string Emitente { get; set; }
        string Cnpj { get; set; }
        string PessoaCelular { get; set; }
        string PessoaNome { get; set; }
        string PessoaCpf { get; set; }
        string MesaQuarto { get; set; }
        int NumeroMesa { get; set; }
        long MesaContaCliente { get; set; }
        decimal TotalProdutos { get; set; }
        decimal TotalComissao { get; set; }
        decimal TotalAdicionais { get; set; }
        decimal TotalCreditosAdicionados { get; set; }
        /// <summary>
        /// Total has only a getter, so callers can read it but never assign it; each implementer
        /// supplies its value.
        /// </summary>
        decimal Total { get; }
        string MensagemRodapeConferenciaMesaConta { get; set; }
        IList<IImpressoMesaContaClienteItem> Itens { get; set; }
        string GarconsEnvolvidos { get; set; }
        decimal TaxaEntrega { get; set; }
        decimal Desconto { get; set; }
        decimal CouvertArtistico { get; set; }


    }
}
