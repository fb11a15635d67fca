/*
 * Holds the PIS/COFINS rule of a fiscal group and builds separate PIS and COFINS keys that depend
 * on the tax regime. Both key methods reject a null regime, map CstSai through the same regime
 * rule, then append the tax's percentage and, only when the mapped CST is "06", the Nri value.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes
{
    public class PisCofinsRegraFiscalDto
    {
        public string CstEnt { get; set; } = string.Empty;

        public string CstSai { get; set; } = string.Empty;

        public decimal PercentualPis { get; set; }

        public decimal PercentualCofins { get; set; }

        public string Nri { get; set; } = string.Empty;

        public string AmparoLegal { get; set; } = string.Empty;

        public DateTime DataInicioVigencia { get; set; } = DateTime.MinValue;

        public DateTime DataFimVigencia { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Example under a Simples regime with PercentualPis 0.65: CstSai "06" and Nri "918" give
        /// "060.65918"; Nri "100" turns the CST into "49" and gives "490.65". The separator follows
        /// the current culture.
        /// </summary>
        public string ObterChavePis(RegimeTributario regimeTributario)
        {
            if (regimeTributario is null)
            {
                throw new ArgumentNullException(nameof(regimeTributario));
            }

            string cst = RetornarCstPisCofins(regimeTributario);
            return $"{cst}{PercentualPis}{RetornarNri(cst)}";
        }

        /// <summary>
        /// Regimes other than the three Simples variants keep CstSai unchanged. Under Simples, "04"
        /// and "05" pass through, "06" survives only when Nri equals "918", and every other value,
        /// including empty, becomes "49".
        /// </summary>
        private string RetornarCstPisCofins(RegimeTributario regimeTributario)
        {
            if (regimeTributario.Is<SimplesNacional>()
                || regimeTributario.Is<SimplesNacionalMei>()
                || regimeTributario.Is<SimplesNacionalMe>())
            {
                switch (CstSai)
                {
                    case "04":
                    case "05":
                        return CstSai;
                    case "06":
                        if (!HelperString.ToStringEmptyWhenNull(Nri).Equals("918"))
                        {
                            return "49";
                        }

                        return "06";
                    default:
                        return "49";
                }
            }

            return CstSai;
        }

        /// <summary>
        /// Public and shared by both key methods; any CST other than "06" adds nothing to a key,
        /// while "06" adds Nri as stored.
        /// </summary>
        public string RetornarNri(string cst)
        {
            if (cst is null)
            {
                throw new ArgumentNullException(nameof(cst));
            }

            if (cst.Equals("06"))
            {
                return Nri;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same steps as ObterChavePis with PercentualCofins, so the two keys can differ only in
        /// the percentage.
        /// </summary>
        public string ObterChaveCofins(RegimeTributario regimeTributario)
        {
            if (regimeTributario is null)
            {
                throw new ArgumentNullException(nameof(regimeTributario));
            }

            string cst = RetornarCstPisCofins(regimeTributario);
            return $"{cst}{PercentualCofins}{RetornarNri(cst)}";
        }
    }
}
