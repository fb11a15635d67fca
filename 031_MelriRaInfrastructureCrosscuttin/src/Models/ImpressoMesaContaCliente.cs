/*
 * Carries the issuer, customer, table data, item list, footer text and separate charges for
 * printing a customer account bill, and derives its grand total from those stored amounts.
 */
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class ImpressoMesaContaCliente : IImpressoMesaContaCliente
    {
        public string Emitente { get; set; }

        public string Cnpj { get; set; }

        public string PessoaCelular { get; set; }

        public string PessoaNome { get; set; }

        public string PessoaCpf { get; set; }

        public string MesaQuarto { get; set; }

        public int NumeroMesa { get; set; }

        public long MesaContaCliente { get; set; }

        public decimal TotalProdutos { get; set; }

        public decimal TotalComissao { get; set; }

        public decimal TotalAdicionais { get; set; }

        public decimal TotalCreditosAdicionados { get; set; }

        /// <summary>
        /// Recomputed on each read: products, commission, extras, delivery fee and cover charge are
        /// added, then credits and discount are subtracted. For example, 100 + 10 + 5 + 8 + 12 - 20
        /// - 15 gives 100.
        /// </summary>
        public decimal Total
        {
            get { return TotalProdutos + TotalComissao + TotalAdicionais + TaxaEntrega + CouvertArtistico - TotalCreditosAdicionados - Desconto; }
        }

        public string MensagemRodapeConferenciaMesaConta { get; set; }

        public IList<IImpressoMesaContaClienteItem> Itens { get; set; }

        public string GarconsEnvolvidos { get; set; }

        public decimal TaxaEntrega { get; set; }

        public decimal CouvertArtistico { get; set; }

        public decimal Desconto { get; set; }
    }
}
