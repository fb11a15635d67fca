/*
 * Builds an item's ICMS amounts for the normal-regime CST groups of NF-e and CF-e documents. Each
 * constructor hands its group to the IcmsSt base, then copies just the base, tax, substitution and
 * deferral amounts that group holds. Anything not copied stays zero, so groups 40, 60 and 61 carry
 * only what the base takes from them. Only the ICMS51 overload fills ValorDiferimento.
 * SetarIcmsDestinatario hides the base method so it can return this object as IItemIcms, which
 * lets the destination-state data be set and the result used in one expression.
 */
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Icms
{
    public class ItemIcmsCst : IcmsSt, IItemIcms
    {
        public ItemIcmsCst(ICMS00 icms00) : base(icms00)
        {
            ValorBaseDeCalculo = icms00.vBC;
            Valor = icms00.vICMS;
        }
        
        /// <summary>
        /// The CF-e 00 group sets only Valor, so ValorBaseDeCalculo stays zero, unlike the NF-e 00
        /// overload.
        /// </summary>
        public ItemIcmsCst(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01.ICMS00 icms00) : base(icms00)
        {
            Valor = icms00.vICMS;
        }

        /// <summary>
        /// The substitution base from this group is stored in ValorBaseCalculoSt, not in
        /// ValorBaseDeCalculoSt.
        /// </summary>
        public ItemIcmsCst(ICMS10 icms10) : base(icms10)
        {
            ValorBaseDeCalculo = icms10.vBC;
            Valor = icms10.vICMS;
            ValorBaseCalculoSt = icms10.vBCST;
            ValorSt = icms10.vICMSST;
        }

        public ItemIcmsCst(ICMS20 icms20) : base(icms20)
        {
            ValorBaseDeCalculo = icms20.vBC;
            Valor = icms20.vICMS;
        }

        public ItemIcmsCst(ICMS30 icms30) : base(icms30)
        {
            ValorBaseDeCalculoSt = icms30.vBCST;
            ValorSt = icms30.vICMSST;
        }

        public ItemIcmsCst(ICMS40 icms40) : base(icms40)
        {
        }

        public ItemIcmsCst(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01.ICMS40 icms40) : base(icms40)
        {
        }

        /// <summary>
        /// The deferred amount vICMSDif is kept next to the tax amount, and it is the only source
        /// of ValorDiferimento.
        /// </summary>
        public ItemIcmsCst(ICMS51 icms51) : base(icms51)
        {
            ValorBaseDeCalculo = icms51.vBC;
            Valor = icms51.vICMS;
            ValorDiferimento = icms51.vICMSDif;
        }

        /// <summary>
        /// No amounts are copied for 60 and 61, so every amount property reads zero.
        /// </summary>
        public ItemIcmsCst(ICMS60 icms60) : base(icms60)
        {
        }
        
        public ItemIcmsCst(ICMS61 icms61) : base(icms61)
        {
        }

        public ItemIcmsCst(ICMS70 icms70) : base(icms70)
        {
            ValorBaseDeCalculo = icms70.vBC;
            Valor = icms70.vICMS;
            ValorBaseDeCalculoSt = icms70.vBCST;
            ValorSt = icms70.vICMSST;
        }

        public ItemIcmsCst(ICMS90 icms90) : base(icms90)
        {
            ValorBaseDeCalculo = icms90.vBC;
            Valor = icms90.vICMS;
            ValorBaseDeCalculoSt = icms90.vBCST;
            ValorSt = icms90.vICMSST;
        }

        public decimal ValorBaseDeCalculo { get; }
        public decimal Valor { get; }
        /// <summary>
        /// Filled by the 30, 70, 90 and CSOSN-free NF-e overloads that carry vBCST, other than
        /// ICMS10.
        /// </summary>
        public decimal ValorBaseDeCalculoSt { get; }
        /// <summary>
        /// Filled only by the ICMS10 overload.
        /// </summary>
        public decimal ValorBaseCalculoSt { get; }
        public decimal ValorSt { get; }
        public decimal ValorDiferimento { get; }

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
