/*
 * Checks an ICMS situation code against the percentages that are actually present and settles on
 * the code to keep. It falls back to a default when the code needs a missing percentage or appears
 * in neither table. Two static tables list the known CST and CSOSN codes, with flags for which
 * percentages each carries. ValidarSituacaoTributaria picks the table to check, and the private
 * helpers write the result into CodigoSituacaoTributaria, replacing the constructor's value.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects
{
    public class SituacaoTributaria
    {
        public int CodigoSituacaoTributaria { get; private set; }

        /// <summary>
        /// Defaults written when a code fails or is unknown: 102 on the CSOSN path, 40 on the CST
        /// path.
        /// </summary>
        public const int CsosnPadrao = 102;
        public const int CstPadrao = 40;

        /// <summary>
        /// Flags per entry, in order: ICMS, Simples credit, substitution.
        /// </summary>
        public static readonly IEnumerable<TributacaoCsosn> TiposCsosns = new List<TributacaoCsosn>
        {
            new TributacaoCsosn(101, false, true, false),
            new TributacaoCsosn(102, false, false, false),
            new TributacaoCsosn(103, false, false, false),
            new TributacaoCsosn(201, false, true, true),
            new TributacaoCsosn(202, false, false, true),
            new TributacaoCsosn(203, false, false, true),
            new TributacaoCsosn(300, false, false, false),
            new TributacaoCsosn(400, false, false, false),
            new TributacaoCsosn(500, false, false, false),
            new TributacaoCsosn(900, false, false, false),

        };

        /// <summary>
        /// Flags per entry, in order: ICMS, reduction, substitution, deferral. The first entry,
        /// written 00, equals 0. No code appears in both tables.
        /// </summary>
        public static readonly IEnumerable<TributacaoCst> TiposCsts = new List<TributacaoCst>
        {
            new TributacaoCst(00, true, false, false, false),
            new TributacaoCst(10, true, false, true, false),
            new TributacaoCst(20, true, true, false, false),
            new TributacaoCst(30, false, false, true, false),
            new TributacaoCst(40, false, false, false, false),
            new TributacaoCst(41, false, false, false, false),
            new TributacaoCst(50, false, false, false, false),
            new TributacaoCst(51, true, false, false, true),
            new TributacaoCst(60, false, false, false, false),
            new TributacaoCst(70, true, true, true, false),
            new TributacaoCst(90, true, true, true, false),

        };

        /// <summary>
        /// The CST table is tried before the CSOSN table, so a known code goes to its own path.
        /// Only codes found in neither table depend on the company regime.
        /// </summary>
        public void ValidarSituacaoTributaria(int codigoSituacaoTributaria, bool percentualIcmsValido, bool percentualCreditoSimplesValido, bool percentualReducaoValido, bool percentualSubstituicaoValido, bool percentualDiferimentoValido)
        {
            if (TiposCsts.Any(cst => cst.Cst == codigoSituacaoTributaria))
            {
                ValidarSituacaoTributariaCst(codigoSituacaoTributaria, percentualIcmsValido, percentualReducaoValido, percentualSubstituicaoValido, percentualDiferimentoValido);
                return;
            }
            if (TiposCsosns.Any(csosn => csosn.Csosn == codigoSituacaoTributaria))
            {
                ValidarSituacaoTributariaCsosn(codigoSituacaoTributaria, percentualCreditoSimplesValido, percentualSubstituicaoValido);
                return;
            }
            // A code in neither table finds no entry: the CST path stores 40 and the CSOSN path
            // below stores 102. For example, 999 becomes 40 when the regime value is 3 and 102
            // otherwise.
            if (TalriBex.Framework.Services.Dados.InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 3)
            {                
                ValidarSituacaoTributariaCst(codigoSituacaoTributaria, percentualIcmsValido, percentualReducaoValido, percentualSubstituicaoValido, percentualDiferimentoValido);                
                return;
            }
            ValidarSituacaoTributariaCsosn(codigoSituacaoTributaria, percentualCreditoSimplesValido, percentualSubstituicaoValido);


        }

        /// <summary>
        /// tipoTributacao is null for a code outside the table. Every null?.Flag == true test is
        /// then false, so execution reaches the last line and stores the default.
        /// </summary>
        private void ValidarSituacaoTributariaCst(int? cst, bool percentualIcmsValido, bool percentualReducaoValido, bool percentualSubstituicaoValido, bool percentualDiferimentoValido)
        {            
            var tipoTributacao = TiposCsts.FirstOrDefault(tipo => tipo.Cst == cst);

            // A code is dropped when it carries a percentage whose matching argument is false. For
            // example, CST 10 carries ICMS and substitution, so with percentualSubstituicaoValido
            // false it becomes 40. CST 40 carries none and is kept whatever the flags are.
            if ((!percentualIcmsValido && tipoTributacao?.PossuiPercentualIcms == true)
                || (!percentualReducaoValido && tipoTributacao?.PossuiPercentualReducao == true)
                || (!percentualSubstituicaoValido && tipoTributacao?.PossuiPercentualSubstituicaoTributaria == true)
                || (!percentualDiferimentoValido && tipoTributacao?.PossuiPercentualDiferimento == true)
                )
            {
                CodigoSituacaoTributaria = CstPadrao;
                return;
            }
            CodigoSituacaoTributaria = tipoTributacao?.Cst ?? CstPadrao;
        }
        
        /// <summary>
        /// Same scheme for CSOSN, testing only the Simples credit and substitution flags. For
        /// example, 201 carries both, so with the credit flag false it becomes 102, while 900
        /// carries neither and is kept.
        /// </summary>
        private void ValidarSituacaoTributariaCsosn(int? csosn, bool possuiPercentualCreditoSimples, bool possuiPercentualSubstituicaoTributaria)
        {
            var tipoTributacao = TiposCsosns.FirstOrDefault(tipo => tipo.Csosn == csosn);    

            if ((!possuiPercentualCreditoSimples && tipoTributacao?.PossuiPercentualCreditoSimples == true) 
                || (!possuiPercentualSubstituicaoTributaria && tipoTributacao?.PossuiPercentualSubstituicaoTributaria == true)
                )
            {
                CodigoSituacaoTributaria = CsosnPadrao;
                return;
            }
            CodigoSituacaoTributaria = tipoTributacao?.Csosn ?? CsosnPadrao;
        }

        /// <summary>
        /// Stores the code as given; nothing is checked until ValidarSituacaoTributaria runs.
        /// </summary>
        public SituacaoTributaria(int codigoSituacaoTributaria)
        {
            CodigoSituacaoTributaria = codigoSituacaoTributaria;
        }
    }


    public class TributacaoCsosn
    {
        public int Csosn { get; private set; }
        public bool PossuiPercentualIcms { get; private set; }
        public bool PossuiPercentualCreditoSimples { get; private set; }
        public bool PossuiPercentualSubstituicaoTributaria { get; private set; }

        public TributacaoCsosn(int csosn, bool possuiPercentualIcms, bool possuiPercentualCreditoSimples, bool possuiPercentualSubstituicaoTributaria)
        {
            Csosn = csosn;
            PossuiPercentualIcms = possuiPercentualIcms;
            PossuiPercentualCreditoSimples = possuiPercentualCreditoSimples;
            PossuiPercentualSubstituicaoTributaria = possuiPercentualSubstituicaoTributaria;
        }
    }
    public class TributacaoCst
    {
        public int Cst { get; private set; }
        public bool PossuiPercentualIcms { get; private set; }
        public bool PossuiPercentualReducao { get; private set; }
        public bool PossuiPercentualSubstituicaoTributaria { get; private set; }
        public bool PossuiPercentualDiferimento { get; private set; }

        public TributacaoCst(int cst, bool possuiPercentualIcms, bool possuiPercentualReducao, bool possuiPercentualSubstituicaoTributaria, bool possuiPercentualDiferimento)
        {
            Cst = cst;
            PossuiPercentualIcms = possuiPercentualIcms;
            PossuiPercentualReducao = possuiPercentualReducao;
            PossuiPercentualSubstituicaoTributaria = possuiPercentualSubstituicaoTributaria;
            PossuiPercentualDiferimento = possuiPercentualDiferimento;
        }
    }
}
