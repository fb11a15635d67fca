/*
 * Wraps an item's IPI group for an NF-e. The taxed group (IPITrib) fills the base and the tax
 * amount. The non-taxed group (IPINT) passes only rule data to the Ipi base, so both amounts stay
 * zero.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
    .NotaFiscal.GruposNFe.O01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Ipis
{
    public class ItemIpi : Ipi, IItemIpi
    {
        /// <summary>
        /// The framework code and the CST come from the caller, not from the group.
        /// </summary>
        public ItemIpi(IPITrib ipi, int codigoEnquadramento, TipoCstIpi tipoCst)
            : base(ipi, codigoEnquadramento, tipoCst)
        {
            ValorBaseCalculo = ipi.vBC;
            Valor = ipi.vIPI;
        }

        public ItemIpi(IPINT ipi, int codigoEnquadramento, TipoCstIpi tipoCst)
            : base(ipi, codigoEnquadramento, tipoCst)
        {
        }

        public decimal ValorBaseCalculo { get; }
        public decimal Valor { get; }
    }
}
