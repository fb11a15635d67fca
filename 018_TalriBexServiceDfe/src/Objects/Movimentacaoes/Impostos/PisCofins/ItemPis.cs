/*
 * Builds an item's PIS amounts from the NF-e or CF-e PIS groups, each paired with a CST supplied
 * by the caller. Each constructor passes the group to the Pis base and copies whatever base and
 * amount the group has. The non-taxed groups copy nothing, and the quantity groups copy only the
 * amount. The substitution amounts are set afterwards through SetarPisSt, which is the only
 * mutable state in the class.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
    .CupomFiscalEletronico.GruposCFe.Q01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
    .NotaFiscal.GruposNFe.Q01;
using PISAliq = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
    .NotaFiscal.GruposNFe.Q01.PISAliq;
using PISNT = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
    .NotaFiscal.GruposNFe.Q01.PISNT;
using PISOutr = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
    .NotaFiscal.GruposNFe.Q01.PISOutr;
using PISQtde = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
    .NotaFiscal.GruposNFe.Q01.PISQtde;
using PISSt = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
    .NotaFiscal.GruposNFe.R01.PISST;
using R01PISST = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
    .CupomFiscalEletronico.GruposCFe.R01.PISST;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.PisCofins
{
    public class ItemPis : Pis, IItemPisCofins
    {
        public ItemPis(PISNT pis, TipoCstPisCofins tipoCst) : base(pis, tipoCst)
        {
        }

        public ItemPis(PISAliq pis, TipoCstPisCofins tipoCst) : base(pis, tipoCst)
        {
            ValorBaseCalculo = pis.vBC;
            Valor = pis.vPIS;
        }

        public ItemPis(PISOutr pis, TipoCstPisCofins tipoCst) : base(pis, tipoCst)
        {
            ValorBaseCalculo = pis.vBC;
            Valor = pis.vPIS;
        }

        /// <summary>
        /// This group is based on quantity, so only the amount is copied and ValorBaseCalculo stays
        /// zero.
        /// </summary>
        public ItemPis(PISQtde pis, TipoCstPisCofins tipoCst) : base(pis, tipoCst)
        {
            Valor = pis.vPIS;
        }

        /// <summary>
        /// CF-e non-taxed group: as with the NF-e one, both amounts stay zero.
        /// </summary>
        public ItemPis(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
            .CupomFiscalEletronico.GruposCFe.Q01.PISNT pis, TipoCstPisCofins tipoCst) : base(pis, tipoCst)
        {
        }

        public ItemPis(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
            .CupomFiscalEletronico.GruposCFe.Q01.PISAliq pis, TipoCstPisCofins tipoCst) : base(pis, tipoCst)
        {
            ValorBaseCalculo = pis.vBC;
            Valor = pis.vPIS;
        }

        public ItemPis(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
            .CupomFiscalEletronico.GruposCFe.Q01.PISOutr pis, TipoCstPisCofins tipoCst) : base(pis, tipoCst)
        {
            ValorBaseCalculo = pis.vBC;
            Valor = pis.vPIS;
        }

        public ItemPis(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
            .CupomFiscalEletronico.GruposCFe.Q01.PISQtde pis, TipoCstPisCofins tipoCst) : base(pis, tipoCst)
        {
            Valor = pis.vPIS;
        }

        /// <summary>
        /// Overrides the base so the substitution base and amount are kept as well. When IsNull
        /// reports the group as absent, the method returns at once without calling the base, and
        /// any earlier values remain.
        /// </summary>
        public override IPisCofins SetarPisSt(PISSt pisSt)
        {
            if (pisSt.IsNull()) return this;
            // The base version runs first, and then the two amounts are copied from the same
            // group.
            base.SetarPisSt(pisSt);
            ValorBaseCalculoSubstituicaoTributaria = pisSt.vBC;
            ValorSubstituicaoTributaria = pisSt.vPIS;
            return this;
        }

        /// <summary>
        /// Same steps as the NF-e overload, for the CF-e substitution group.
        /// </summary>
        public override IPisCofins SetarPisSt(R01PISST pisSt)
        {
            if (pisSt.IsNull()) return this;
            base.SetarPisSt(pisSt);
            ValorBaseCalculoSubstituicaoTributaria = pisSt.vBC;
            ValorSubstituicaoTributaria = pisSt.vPIS;
            return this;
        }

        public decimal ValorBaseCalculo { get; }
        public decimal Valor { get; }
        /// <summary>
        /// Only SetarPisSt writes these private setters, and a later call overwrites an earlier
        /// one.
        /// </summary>
        public decimal ValorBaseCalculoSubstituicaoTributaria { get; private set; }
        public decimal ValorSubstituicaoTributaria { get; private set; }
    }
}
