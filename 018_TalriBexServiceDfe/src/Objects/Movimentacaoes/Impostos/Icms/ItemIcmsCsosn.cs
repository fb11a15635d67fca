/*
 * Builds an item's ICMS amounts for the Simples Nacional CSOSN groups of both NF-e and CF-e
 * documents. Each constructor passes its group to the IcmsCsosn base and then copies only the
 * amounts that group carries. Properties it does not set stay at decimal zero, and
 * ValorDiferimento is always zero. SetarIcmsDestinatario hides the base method with new so that it
 * returns the object as IItemIcms for chaining. Callers that hold a reference typed as the base
 * class reach the base version instead.
 */
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using CF = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Icms
{
    public class ItemIcmsCsosn : IcmsCsosn, IItemIcms
    {
        /// <summary>
        /// Only the credit amount goes into Valor, so the calculation base stays zero for this
        /// group.
        /// </summary>
        public ItemIcmsCsosn(ICMSSN101 icmssn101) : base(icmssn101)
        {
            Valor = icmssn101.vCredICMSSN;
        }
        
        public ItemIcmsCsosn(ICMSSN102 icmssn102) : base(icmssn102)
        {
        }
        
        public ItemIcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01.ICMSSN102 icmssn102) : base(icmssn102)
        {
        }
        
        public ItemIcmsCsosn(ICMSSN201 icmssn201) : base(icmssn201)
        {
            Valor = icmssn201.vCredICMSSN;
            ValorBaseDeCalculoSt = icmssn201.vBCST;
        }
        
        public ItemIcmsCsosn(ICMSSN202 icmssn202) : base(icmssn202)
        {
            ValorBaseDeCalculoSt = icmssn202.vBCST;
            ValorSt = icmssn202.vICMSST;
        }
        
        public ItemIcmsCsosn(ICMSSN500 icmssn500) : base(icmssn500)
        {
        }

        public ItemIcmsCsosn(ICMSSN900 icmssn900) : base(icmssn900)
        {
            ValorBaseDeCalculo = icmssn900.vBC;
            Valor = icmssn900.vICMS;
            ValorBaseDeCalculoSt = icmssn900.vBCST;
            ValorSt = icmssn900.vICMSST;
        }

        /// <summary>
        /// The CF-e 900 group fills only Valor, while the NF-e 900 overload also copies the base
        /// and substitution amounts.
        /// </summary>
        public ItemIcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01.ICMSSN900 icmssn900) : base(icmssn900)
        {
            Valor = icmssn900.vICMS;
        }

        public decimal ValorBaseDeCalculo { get; }
        public decimal Valor { get; }
        /// <summary>
        /// This is not part of IItemIcms and is filled only by the 201, 202 and NF-e 900 overloads.
        /// </summary>
        public decimal ValorBaseDeCalculoSt { get; }
        public decimal ValorSt { get; }
        /// <summary>
        /// None of the CSOSN groups handled here supplies a deferral amount, so this is fixed at
        /// zero.
        /// </summary>
        public decimal ValorDiferimento => decimal.Zero;

        /// <summary>
        /// The destination-state fund share as the tax rule sets it, for the item's ICMS.
        /// </summary>
        public new IItemIcms SetarIcmsDestinatario(ICMSUFDest icmsUfDest)
        {
            base.SetarIcmsDestinatario(icmsUfDest);
            return this;
        }
    }
}
