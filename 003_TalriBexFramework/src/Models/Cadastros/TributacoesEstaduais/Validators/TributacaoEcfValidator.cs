/*
 * Works out the ECF rate and the tax classification name for an item. The rate passes through
 * unchanged under Simples Nacional or for CST 00, 20 and 90, and is 0 for any other code. The
 * classification comes from ClassificacaoTributaria.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Functions;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Validators
{
    public class TributacaoEcfValidator
    {
        public static decimal ValidarAliquotaEcf(TipoRegimeTributario codigoDoRegimeTributario, decimal percentualIcms, int codigoSituacaoTributaria)
        {
            // Checked first, so under Simples Nacional any code, even 10 or 60, keeps the given
            // rate.
            if (codigoDoRegimeTributario == TipoRegimeTributario.SimplesNacional)
                return percentualIcms;

            if (codigoSituacaoTributaria == 00 ||
                codigoSituacaoTributaria == 20 ||
                codigoSituacaoTributaria == 90)
            {
                return percentualIcms;
            }

            // These codes and unlisted ones both end in 0. For example, CST 60 with a rate of 18
            // returns 0.
            if (codigoSituacaoTributaria == 10 ||
                codigoSituacaoTributaria == 30 ||
                codigoSituacaoTributaria == 40 ||
                codigoSituacaoTributaria == 41 ||
                codigoSituacaoTributaria == 50 ||
                codigoSituacaoTributaria == 51 ||
                codigoSituacaoTributaria == 60 ||
                codigoSituacaoTributaria == 70 )
            {
                return 0;
            }

            return 0;
        }
        /// <summary>
        /// The result comes from the situation code alone, named through GetNameEnum.
        /// </summary>
        public static string ValidarTributacaoEcf(TipoRegimeTributario codigoDoRegimeTributario, int codigoSituacaoTributaria)
        {
            return ClassificacaoTributaria.ClassificarTributacaoPeloCstIcms(codigoSituacaoTributaria)
                .GetNameEnum();
        }
    }
}
