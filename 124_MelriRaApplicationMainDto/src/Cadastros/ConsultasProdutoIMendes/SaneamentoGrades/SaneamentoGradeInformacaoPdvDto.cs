/*
 * Carries the point-of-sale tax settings for a product: ICMS rate, CST or CSOSN, ECF taxation and
 * PIS/COFINS CST and rates. It has no methods or checks. Any value, including null, is stored as
 * given.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradeInformacaoPdvDto
    {
        #region Campos

        /// <summary>
        /// The string fields start as string.Empty, so a new instance returns "" rather than null
        /// until a setter assigns something else.
        /// </summary>
        private string cst = string.Empty;
        private string csosn = string.Empty;
        private string cstPisCofins = string.Empty;

        #endregion Campos

        #region Propriedades

        public decimal PercentualIcmsPdv { get; set; }

        public string Cst
        {
            get { return cst; }
            set { cst = value; }
        }

        public string Csosn
        {
            get { return csosn; }
            set { csosn = value; }
        }

        /// <summary>
        /// Defaults to Tributacao.T unless a caller assigns another value.
        /// </summary>
        public Tributacao TributacaoEcf { get; set; } = Tributacao.T;

        public string CstPisCofins
        {
            get { return cstPisCofins; }
            set { cstPisCofins = value; }
        }

        public decimal PercentualPis { get; set; }

        public decimal PercentualCofins { get; set; }

        #endregion Propriedades
    }
}
