/*
 * Builds a COFINS tax record for one item from the NF-e or CF-e COFINS group it carries, and maps
 * output CST codes to input ones. Each constructor stores the CST through ObterCodigoCst and
 * copies whichever rate fields its group type has. Fields the group lacks stay 0. SetarCofinsSt
 * can then add substitution percentages to the same instance and returns it for chaining.
 * RelacaoPisCofins and RelacaoIpi hold static output-to-input CST tables that are searched in list
 * order, with a fixed fallback code when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.T01;
using CFeCOFINSSN = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01.COFINSSN;
using CFeCOFINSNT = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01.COFINSNT;
using CFeCOFINSAliq = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01.COFINSAliq;
using CFeCOFINSOutr = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01.COFINSOutr;
using CFeCOFINSQtde = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01.COFINSQtde;
using CFeCOFINSST = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.T01.COFINSST;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais
{
    public class Cofins : IPisCofins
    {
        #region Métodos Privados
        /// <summary>
        ///     Obtém o código do CT.
        /// </summary>
        /// <param name="cst">O código da CST</param>
        /// <param name="tipoCst">O tipo do CST.</param>
        /// <returns>Código da CST</returns>
        private int ObterCodigoCst(int cst, TipoCstPisCofins tipoCst)
        {
            // For Entrada the group's CST is read as an output code and translated, so 1 becomes
            // 50 and an unlisted 3 becomes the PisCofinsEntradaIsento code; any other type keeps
            // the value as given.
            return tipoCst != TipoCstPisCofins.Entrada ? cst : RelacaoPisCofins.ObterCstEntrada(cst);
        }

        #endregion


        /// <summary>
        /// Builds a record with no source group: Entrada gives CST 71, Saida gives 7, and any other
        /// TipoCstPisCofins value leaves CodigoCst at 0; rates and base percentage stay 0.
        /// </summary>
        public Cofins(TipoCstPisCofins tipoCst)
        {
            if (tipoCst == TipoCstPisCofins.Entrada)
                CodigoCst = 71;
            if (tipoCst == TipoCstPisCofins.Saida)
                CodigoCst = 7;
        }

        public Cofins(COFINSNT cofins, TipoCstPisCofins tipoCst)
        {
            // Only the CST is taken from this group type; every rate property stays 0.
            CodigoCst = ObterCodigoCst(cofins.CST, tipoCst);
        }
        public Cofins(COFINSAliq cofins, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(cofins.CST, tipoCst);
            // The base is recorded as the full 100 percent, and only the rate is copied from
            // pCOFINS.
            PercentualBaseCalculo = 100;
            Percentual = cofins.pCOFINS;
        }

        public Cofins(COFINSOutr cofins, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(cofins.CST, tipoCst);
            PercentualBaseCalculo = 100;
            Percentual = cofins.pCOFINS;
            // Outr carries both a percentage rate and a per-unit amount, so both are kept
            // alongside the 100 percent base.
            ValorUnidade = cofins.vAliqProd;
        }

        public Cofins(COFINSQtde cofins, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(cofins.CST, tipoCst);
            // Quantity-based groups carry only a per-unit amount, so PercentualBaseCalculo and
            // Percentual stay 0.
            ValorUnidade = cofins.vAliqProd;
        }

        public virtual IPisCofins SetarCofinsSt(COFINSST cofinsSt)
        {
            // When the ST group is absent the instance is returned untouched, so the ST
            // percentages keep 0 or whatever an earlier call set.
            if (cofinsSt.IsNull())
            {
                return this;
            }

            // The substitution base is fixed at 100 percent, just as the constructors do for the
            // normal base.
            PercentualBaseCalculoSubstituicaoTributaria = 100;
            PercentualSubstituicaoTributaria = cofinsSt.pCOFINS;
            return this;
        }

        /// <summary>
        /// The CF-e constructors mirror the NF-e ones field for field; only the source group types
        /// differ.
        /// </summary>
        public Cofins(CFeCOFINSSN cofins, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(cofins.CST, tipoCst);
        }

        public Cofins(CFeCOFINSNT cofins, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(cofins.CST, tipoCst);
        }

        public Cofins(CFeCOFINSAliq cofins, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(cofins.CST, tipoCst);
            PercentualBaseCalculo = 100;
            Percentual = cofins.pCOFINS;
        }

        public Cofins(CFeCOFINSOutr cofins, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(cofins.CST, tipoCst);
            PercentualBaseCalculo = 100;
            Percentual = cofins.pCOFINS;
            ValorUnidade = cofins.vAliqProd;
        }

        public Cofins(CFeCOFINSQtde cofins, TipoCstPisCofins tipoCst)
        {
            CodigoCst = ObterCodigoCst(cofins.CST, tipoCst);
            ValorUnidade = cofins.vAliqProd;
        }

        /// <summary>
        /// Same behaviour as the NF-e overload, reading pCOFINS from the CF-e substitution group.
        /// </summary>
        public virtual IPisCofins SetarCofinsSt(CFeCOFINSST cofinsSt)
        {
            if (cofinsSt.IsNull())
            {
                return this;
            }

            PercentualBaseCalculoSubstituicaoTributaria = 100;
            PercentualSubstituicaoTributaria = cofinsSt.pCOFINS;
            return this;
        }

        #region Propriedades
        /// <summary>
        /// These four are set only in the constructors; the two substitution properties below have
        /// private setters because SetarCofinsSt fills them after construction.
        /// </summary>
        public int CodigoCst { get; }
        public decimal PercentualBaseCalculo { get; }
        public decimal Percentual { get; }
        public decimal ValorUnidade { get; }
        // Substituição Tributária
        public decimal PercentualBaseCalculoSubstituicaoTributaria { get; private set; }
        public decimal PercentualSubstituicaoTributaria { get; private set; }
        #endregion
    }

    /// <summary>
    /// Same lookup pattern as RelacaoPisCofins but for IPI codes, e.g. output 50 maps to input 0
    /// and output 99 maps to input 49.
    /// </summary>
    public class RelacaoIpi
    {
        public RelacaoIpi(int codigoCstEntrada, int codigoCstSaida)
        {
            CodigoCstEntrada = codigoCstEntrada;
            CodigoCstSaida = codigoCstSaida;
        }

        public int CodigoCstEntrada { get; }
        public int CodigoCstSaida { get; }

        /// <summary>
        ///     Obtém o Cst de entrada a partir do Cst de saída.
        /// </summary>
        /// <param name="cstSaida">O código do CST de saída.</param>
        /// <returns>O Código do CST de Entrada.</returns>
        public static int ObterCstEntrada(int cstSaida)
        {
            // An output code missing from the table falls back to the IpiEntradaIsenta code
            // instead of throwing or returning 0.
            return Relacao.FirstOrDefault(r => r.CodigoCstSaida == cstSaida)?.CodigoCstEntrada ??
                   TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstIpi.IpiEntradaIsenta
                       .CodigoCst;
        }

        /// <summary>
        ///     Relação do Cst de saída com o de entrada.
        /// </summary>
        private static readonly IEnumerable<RelacaoIpi> Relacao = new List<RelacaoIpi>
        {
            new RelacaoIpi(0, 50),
            new RelacaoIpi(1, 51),
            new RelacaoIpi(2, 52),
            new RelacaoIpi(3, 53),
            new RelacaoIpi(4, 54),
            new RelacaoIpi(5, 55),
            new RelacaoIpi(49, 99)
        };
    }

    /// <summary>
    /// Pairs an input CST with an output CST for PIS/COFINS; the static table is what Cofins uses
    /// to translate codes for Entrada.
    /// </summary>
    public class RelacaoPisCofins
    {
        public RelacaoPisCofins(int codigoCstEntrada, int codigoCstSaida)
        {
            CodigoCstEntrada = codigoCstEntrada;
            CodigoCstSaida = codigoCstSaida;
        }

        public int CodigoCstEntrada { get; }
        public int CodigoCstSaida { get; }

        /// <summary>
        ///     Obtém o Cst de entrada a partir do Cst de saída.
        /// </summary>
        /// <param name="cstSaida">O código do CST de saída.</param>
        /// <returns>O Código do CST de Entrada.</returns>
        public static int ObterCstEntrada(int cstSaida)
        {
            // FirstOrDefault takes the first matching pair in list order, so output 6 maps to 71
            // (not 73) and 49 maps to 98; an unmatched code such as 3 falls back to the
            // PisCofinsEntradaIsento code.
            return Relacao.FirstOrDefault(r => r.CodigoCstSaida == cstSaida)?.CodigoCstEntrada ??
                   TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstPisCofins.
                       PisCofinsEntradaIsento.CodigoCst;
        }

        /// <summary>
        ///     Relação do CST de saída com o de entrada.
        /// </summary>
        private static readonly IEnumerable<RelacaoPisCofins> Relacao = new List<RelacaoPisCofins>
        {
            new RelacaoPisCofins(50, 1),
            new RelacaoPisCofins(70, 4),
            new RelacaoPisCofins(71, 6),
            new RelacaoPisCofins(72, 9),
            new RelacaoPisCofins(73, 6),
            new RelacaoPisCofins(74, 8),
            new RelacaoPisCofins(75, 5),
            new RelacaoPisCofins(98, 49),
            new RelacaoPisCofins(99, 49),
            new RelacaoPisCofins(71, 7),
            new RelacaoPisCofins(98, 49)
        };
    }
}
