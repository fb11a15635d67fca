/*
 * Builds a PIS entry from one of the NFe or CFe PIS subgroups, or a default when none exists, with
 * substitution-tax percentages optionally added afterwards. Each constructor copies only what its
 * subgroup carries: rate groups fix the base at 100% and copy pPIS, quantity groups copy
 * vAliqProd, and the PISNT and PISSN groups keep only the CST. Everything except the ST pair is
 * fixed after construction; the ST pair changes only through SetarPisSt.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.R01;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais
{
    public class Pis : IPisCofins
    {
        /// <summary>
        /// Entry CSTs are mapped through RelacaoPisCofins.ObterCstEntrada; exit CSTs are kept as
        /// read from the document.
        /// </summary>
        private int ObterCodigoCst(int cst, TipoCstPisCofins tipoCst)
        {
            return tipoCst == TipoCstPisCofins.PisCofinsEntrada ? RelacaoPisCofins.ObterCstEntrada(cst) : cst;
        }

        /// <summary>
        /// Default when the document has no PIS: CST 71 for entrada, 7 for saída; any other tipoCst
        /// leaves the CST at 0.
        /// </summary>
        public Pis(TipoCstPisCofins tipoCst)
        {
            if (tipoCst == TipoCstPisCofins.PisCofinsEntrada) CodigoCst = 71;
            if (tipoCst == TipoCstPisCofins.PisCofinsSaida) CodigoCst = 7;
        }

        #region NFe

        public Pis(PISNT pis, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(pis.CST, tipoCst);
        }

        public Pis(PISAliq pis, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(pis.CST, tipoCst);
            PercentualBaseCalculo = 100m;
            Percentual = pis.pPIS;
        }

        /// <summary>
        /// PISOutr fills both the rate and the per-unit value, unlike PISAliq and PISQtde, which
        /// fill only one each.
        /// </summary>
        public Pis(PISOutr pis, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(pis.CST, tipoCst);
            PercentualBaseCalculo = 100m;
            Percentual = pis.pPIS;
            ValorUnidade = pis.vAliqProd;
        }

        public Pis(PISQtde pis, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(pis.CST, tipoCst);
            ValorUnidade = pis.vAliqProd;
        }

        /// <summary>
        /// Mutates this object and returns it so the call can follow construction; when IsNull
        /// reports no ST group, the ST percentages stay zero. The return type is the interface, so
        /// callers cast back to Pis.
        /// </summary>
        public virtual IPisCofins SetarPisSt(PISST pisSt)
        {
            if (pisSt.IsNull()) return this;
            PercentualBaseCalculoSubstituicaoTributaria = 100;
            PercentualSubstituicaoTributaria = pisSt.pPIS;
            return this;
        }

        #endregion NFe

        #region CFe

        /// <summary>
        /// The CFe constructors mirror the NFe ones using the coupon's own group types; PISSN
        /// exists only here.
        /// </summary>
        public Pis(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01.PISSN pis, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(pis.CST, tipoCst);
        }

        public Pis(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01.PISNT pis, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(pis.CST, tipoCst);
        }

        public Pis(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01.PISAliq pis, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(pis.CST, tipoCst);
            PercentualBaseCalculo = 100m;
            Percentual = pis.pPIS;
        }

        public Pis(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01.PISOutr pis, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(pis.CST, tipoCst);
            PercentualBaseCalculo = 100m;
            Percentual = pis.pPIS;
            ValorUnidade = pis.vAliqProd;
        }

        public Pis(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01.PISQtde pis, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(pis.CST, tipoCst);
            ValorUnidade = pis.vAliqProd;
        }

        /// <summary>
        /// Same behaviour as the NFe overload, taking the CFe ST group.
        /// </summary>
        public virtual IPisCofins SetarPisSt(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.R01.PISST pisSt)
        {
            if (pisSt.IsNull()) return this;
            PercentualBaseCalculoSubstituicaoTributaria = 100;
            PercentualSubstituicaoTributaria = pisSt.pPIS;
            return this;
        }

        #endregion CFe

        public int CodigoCst { get; }
        public decimal PercentualBaseCalculo { get; }
        public decimal Percentual { get; }
        public decimal ValorUnidade { get; }

        /// <summary>
        /// Only these two properties have setters, written solely by the SetarPisSt overloads.
        /// </summary>
        public decimal PercentualBaseCalculoSubstituicaoTributaria { get; private set; }
        public decimal PercentualSubstituicaoTributaria { get; private set; }
    }
}
