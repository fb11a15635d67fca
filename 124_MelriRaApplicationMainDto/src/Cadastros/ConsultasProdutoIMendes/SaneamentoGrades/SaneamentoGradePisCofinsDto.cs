/*
 * Holds a product's PIS/COFINS data and builds comparison keys from it, using the PDV's tax
 * regime. ObterChavePis and ObterChaveCofins each call RetornarCstPisCofins, which adjusts the
 * exit CST for Simples regimes. Then they add the matching rate and, only when the CST is "06",
 * the Nri value.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradePisCofinsDto
    {
        #region Campos

        private string cstEnt = string.Empty;
        private string cstSai = string.Empty;
        private string nri = string.Empty;
        private string amparoLegal = string.Empty;

        #endregion Campos

        #region Propriedades

        public string CstEnt
        {
            get { return cstEnt; }
            set { cstEnt = value; }
        }

        public string CstSai
        {
            get { return cstSai; }
            set { cstSai = value; }
        }

        public decimal PercentualPis { get; set; }

        public decimal PercentualCofins { get; set; }

        public string Nri
        {
            get { return nri; }
            set { nri = value; }
        }

        public string AmparoLegal
        {
            get { return amparoLegal; }
            set { amparoLegal = value; }
        }

        public decimal PercentualReducaoPis { get; set; }

        public decimal PercentualReducaoCofins { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// For example, under a Simples regime with CstSai "06", Nri "918" and PercentualPis 1.65m,
        /// this returns "061.65918" in a culture that uses a dot for decimals.
        /// </summary>
        public string ObterChavePis(RegimeTributario regimeTributario)
        {
            var cst = RetornarCstPisCofins(regimeTributario);

            return $"{cst}{PercentualPis}{RetornarNri(cst)}";
        }

        /// <summary>
        /// Retornar o CST conforme o tipo de regime tributário do PDV
        /// </summary>
        private string RetornarCstPisCofins(RegimeTributario regimeTributario)
        {
            // Outside the three Simples regime types, CstSai is returned as it is, so any exit
            // CST, including "06" with any Nri, passes through unchanged.
            if (!HelperObject.Is<SimplesNacional>(regimeTributario)
                && !HelperObject.Is<SimplesNacionalMei>(regimeTributario)
                && !HelperObject.Is<SimplesNacionalMe>(regimeTributario))
            {
                return CstSai;
            }

            // Under Simples, "04" and "05" are kept. "06" is kept only when Nri is "918", after a
            // null Nri is passed through HelperString.ToStringEmptyWhenNull. Every other value
            // becomes "49".
            switch (CstSai)
            {
                case "04":
                case "05":
                    return CstSai;
                case "06":
                    if (!HelperString.ToStringEmptyWhenNull(Nri).Equals("918"))
                        return "49";
                    break;
                default:
                    return "49";
            }

            // Reached only from the "06" case when Nri equals "918".
            return "06";
        }

        /// <summary>
        /// Calls Equals on cst, so cst must not be null. A null CstSai returned unchanged for a
        /// non-Simples regime would throw here.
        /// </summary>
        public string RetornarNri(string cst)
        {
            if (!cst.Equals("06")) return string.Empty;

            return Nri;
        }

        /// <summary>
        /// Same steps as ObterChavePis, but uses PercentualCofins. Both keys therefore share the
        /// same CST and Nri part.
        /// </summary>
        public string ObterChaveCofins(RegimeTributario regimeTributario)
        {
            var cst = RetornarCstPisCofins(regimeTributario);

            return $"{cst}{PercentualCofins}{RetornarNri(cst)}";
        }

        #endregion Métodos
    }
}
