/*
 * Maps a COFINS tax group of one item into a single item object, from either the NF-e group
 * classes or the CF-e group classes. The object holds the base and amount, plus the
 * tax-substitution base and amount. Each constructor passes the group and the CST type to the
 * Cofins base, then copies the values its group carries. SetarCofinsSt can be called afterwards to
 * fill the substitution pair.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.T01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.PisCofins
{
    public class ItemCofins : Cofins, IItemPisCofins
    {
        /// <summary>
        /// Non-taxed group: no value is copied, so ValorBaseCalculo and Valor stay 0.
        /// </summary>
        public ItemCofins(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01.COFINSNT cofins, TipoCstPisCofins tipoCst) : base(cofins, tipoCst)
        {
        }

        public ItemCofins(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01.COFINSAliq cofins, TipoCstPisCofins tipoCst) : base(cofins, tipoCst)
        {
            ValorBaseCalculo = cofins.vBC;
            Valor = cofins.vCOFINS;
        }

        public ItemCofins(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01.COFINSOutr cofins, TipoCstPisCofins tipoCst) : base(cofins, tipoCst)
        {
            ValorBaseCalculo = cofins.vBC;
            Valor = cofins.vCOFINS;
        }

        /// <summary>
        /// Quantity-based group: only the amount is copied, so ValorBaseCalculo stays 0.
        /// </summary>
        public ItemCofins(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01.COFINSQtde cofins, TipoCstPisCofins tipoCst) : base(cofins, tipoCst)
        {
            Valor = cofins.vCOFINS;
        }

        /// <summary>
        /// The constructors from here on take the CF-e group classes of the same names, imported by
        /// the using lines. The earlier ones take the NF-e classes by their full names.
        /// </summary>
        public ItemCofins(COFINSNT cofins, TipoCstPisCofins tipoCst) : base(cofins, tipoCst)
        {
        }

        public ItemCofins(COFINSAliq cofins, TipoCstPisCofins tipoCst) : base(cofins, tipoCst)
        {
            ValorBaseCalculo = cofins.vBC;
            Valor = cofins.vCOFINS;
        }

        public ItemCofins(COFINSOutr cofins, TipoCstPisCofins tipoCst) : base(cofins, tipoCst)
        {
            ValorBaseCalculo = cofins.vBC;
            Valor = cofins.vCOFINS;
        }

        public ItemCofins(COFINSQtde cofins, TipoCstPisCofins tipoCst) : base(cofins, tipoCst)
        {
            Valor = cofins.vCOFINS;
        }

        /// <summary>
        /// A null group returns this unchanged and skips the base call, so the substitution values
        /// keep what they held (0 if never set). Otherwise the base runs first, then the two values
        /// are copied. Returning this lets calls be chained.
        /// </summary>
        public override IPisCofins SetarCofinsSt(COFINSST cofinsSt)
        {
            if (cofinsSt.IsNull()) return this;

            base.SetarCofinsSt(cofinsSt);

            ValorBaseCalculoSubstituicaoTributaria = cofinsSt.vBC;
            ValorSubstituicaoTributaria = cofinsSt.vCOFINS;

            return this;
        }

        public override IPisCofins SetarCofinsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.T01.COFINSST cofinsSt)
        {
            if (cofinsSt.IsNull()) return this;

            base.SetarCofinsSt(cofinsSt);

            ValorBaseCalculoSubstituicaoTributaria = cofinsSt.vBC;
            ValorSubstituicaoTributaria = cofinsSt.vCOFINS;

            return this;
        }

        /// <summary>
        /// Get-only, so it can be set only in a constructor. The substitution pair below has
        /// private setters because SetarCofinsSt fills it after construction.
        /// </summary>
        public decimal ValorBaseCalculo { get; }

        public decimal Valor { get; }

        public decimal ValorBaseCalculoSubstituicaoTributaria { get; private set; }

        public decimal ValorSubstituicaoTributaria { get; private set; }
    }
}
