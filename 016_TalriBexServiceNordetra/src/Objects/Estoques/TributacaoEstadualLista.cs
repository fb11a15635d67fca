/*
 * Turns tax-rate rows and stock items into numbered state tax groupings, all computed once in the
 * constructor. For each rate row with a description and a CTI id, the stock items sharing that CTI
 * are grouped by their CSOSN or CST, depending on the company's tax regime. Each group with an
 * all-digit code gets an entry pair for every state that PodeGerarPercentual allows and
 * ValidarPercentual accepts. Groups left with no entries are dropped, and the rest become
 * TributacaoEstadual objects numbered from 1.
 */
using TipoCalculo = TalriBex.Framework.Models.Enums.TributacoesEstaduais.TipoCalculo;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class TributacaoEstadualLista
    {
        /// <summary>
        /// The whole list is built here, so later changes to the input rows or stock items do not
        /// change TributacoesEstaduais.
        /// </summary>
        public TributacaoEstadualLista(IEnumerable<Tb_Taxa_Uf> icms, IEnumerable<Tb_Estoque> estoques)
        {
            TributacoesEstaduais = GerarTributacoesEstaduais(icms, estoques);
        }

        private IEnumerable<TributacaoEstadual> GerarTributacoesEstaduais(IEnumerable<Tb_Taxa_Uf> icms, IEnumerable<Tb_Estoque> estoques)
        {
            var tributacoesEstaduais = new List<TributacaoEstadual>();
            // Running id shared across all rate rows; it only advances when a grouping is actually
            // added, so ids run 1, 2, 3 with no gaps even when groups are skipped.
            int count = 0;
            // Read once, so every grouping in this list follows the same regime: 1 selects the
            // CSOSN code, any other value the CST code.
            var regimeTributario = InformacaoPadrao.RegimeTributarioEmpresaSelecionada;

            // Rate rows lacking a description or a CTI id produce nothing.
            foreach (var icm in icms.Where(i => i.Descricao.IsNotNullOrEmpty() && i.Id_Cti.IsNotNullOrEmpty()))
            {
                // An item qualifies when its CTI matches this rate row and its CSOSN or CST is
                // non-empty after RemoverCaracteresInvalidos. The grouping key, however, is the
                // raw code, so a key can still hold characters that the filter's cleaned value did
                // not.
                var produtos = estoques.Where(e => e.Id_Cti.IsNotNullOrEmpty() && e.Id_Cti == icm.Id_Cti && (regimeTributario == 1 ? e.Produto.Csosn.RemoverCaracteresInvalidos().IsNotNullOrEmpty() : e.Produto.Cst.RemoverCaracteresInvalidos().IsNotNullOrEmpty()))
                    .GroupBy(i => regimeTributario == 1 ? i.Produto.Csosn : i.Produto.Cst);

                foreach (var produto in produtos)
                {
                    // Keys with any non-digit character are skipped here, which guards the ToInt
                    // conversion below.
                    if (produto.Key.IsNullOrEmpty() || !produto.Key.All(char.IsDigit))
                    {
                        continue;
                    }

                    var codigoSituacaoTributaria = produto.Key.ToInt();
                    // MVA and CFOP come from the group's first item only; the other items in the
                    // group are not consulted for these values.
                    var mva = produto.FirstOrDefault()?.Produto?.Mva.ToDecimal() ?? 0;
                    var cfop = produto.FirstOrDefault()?.Cfop;

                    // Yields up to two entries per state, for the 27 states checked in
                    // GerarPercentuaisEstaduais.
                    var percentuaisEstaduais = GerarPercentuaisEstaduais(codigoSituacaoTributaria, icm, mva);

                    // A group with no valid entries is dropped before the counter moves, so it
                    // takes no id.
                    if (!percentuaisEstaduais.Any())
                    {
                        continue;
                    }

                    count++;

                    // When the CFOP is null or has nothing left after RetirarCaracterEspecial,
                    // 5102 is used instead. The stock ids are copied into a list so they are not
                    // re-queried from the grouping later.
                    var tributacaoEstadual = new TributacaoEstadual(
                        count,
                        codigoSituacaoTributaria,
                        cfop.RetirarCaracterEspecial().IsNotNullOrEmpty() ? cfop.RetirarCaracterEspecial().ToInt() : 5102,
                        percentuaisEstaduais,
                        produto.Select(i => i.Id_Estoque).ToList());

                    tributacoesEstaduais.Add(tributacaoEstadual);
                }
            }

            return tributacoesEstaduais;
        }

        /// <summary>
        /// Rejects an entry whose Mva is zero when its code is 10, 30, 70, 201, 202 or 203; any
        /// other code is accepted whatever its MVA.
        /// </summary>
        private bool ValidarPercentual(PercentualEstadual percentualEstadual)
        {
            if (percentualEstadual.CodigoSituacaoTributaria == 10 ||
                percentualEstadual.CodigoSituacaoTributaria == 30 ||
                percentualEstadual.CodigoSituacaoTributaria == 70 ||
                percentualEstadual.CodigoSituacaoTributaria == 201 ||
                percentualEstadual.CodigoSituacaoTributaria == 202 ||
                percentualEstadual.CodigoSituacaoTributaria == 203)
            {
                // Example: a CST 30 group whose first item has MVA 0 fails here for every state,
                // so the whole group is dropped.
                if (percentualEstadual.Mva == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Decides whether a state gets entries at all. The listed codes always pass, even with a
        /// zero state rate; any other code needs a state rate above zero.
        /// </summary>
        private bool PodeGerarPercentual(double percentual, int codigoSituacaoTributaria)
        {
            switch (codigoSituacaoTributaria)
            {
                case 30:
                case 40:
                case 41:
                case 50:
                case 60:
                case 90:
                case 102:
                case 103:
                case 203:
                case 300:
                case 400:
                case 500:
                case 900:
                    return true;
            }

            // Example: a code not in the list, such as 20, with Uf_Sp 0 gives no SP entries, while
            // code 40 with the same zero rate still gives them.
            return percentual.ToDecimal() > 0;
        }

        /// <summary>
        /// Builds a Valor entry and an Aliquota entry that differ only in calculation type. They
        /// share the state key, code, base, rate and MVA, and are returned in that order or not at
        /// all.
        /// </summary>
        private IEnumerable<PercentualEstadual> GerarPercentuaisEstaduaisPorTipoCalculo(string ufSigla, int codigoSituacaoTributaria, decimal percentualBaseDeCalculo, decimal percentual, decimal mva)
        {
            // The state key is the first key listed for the sigla in InformacaoPadrao.Ufs. A zero
            // base is replaced by 100, so Base_Icms 0 gives base 100, while 70 stays 70.
            var percentualEstadualValor = new PercentualEstadual(
                InformacaoPadrao.Ufs[ufSigla].FirstOrDefault().Key,
                TipoCalculo.Valor,
                codigoSituacaoTributaria,
                percentualBaseDeCalculo == 0 ? 100 : percentualBaseDeCalculo,
                percentual,
                mva);

            var percentualEstadualAliquota = new PercentualEstadual(
                InformacaoPadrao.Ufs[ufSigla].FirstOrDefault().Key,
                TipoCalculo.Aliquota,
                codigoSituacaoTributaria,
                percentualBaseDeCalculo == 0 ? 100 : percentualBaseDeCalculo,
                percentual,
                mva);

            // Only the Valor entry is checked. Since the pair carries the same code and MVA, that
            // check settles both.
            if (ValidarPercentual(percentualEstadualValor))
            {
                return new List<PercentualEstadual>() { percentualEstadualValor, percentualEstadualAliquota };
            }

            return Enumerable.Empty<PercentualEstadual>();
        }

        /// <summary>
        /// Checks each state in a fixed order, AM first and TO last, not alphabetical. Every state
        /// uses the row's Base_Icms together with its own Uf_ column as the rate. States that are
        /// refused add nothing, so the result holds between zero and 54 entries.
        /// </summary>
        private IEnumerable<PercentualEstadual> GerarPercentuaisEstaduais(int codigoSituacaoTributaria, Tb_Taxa_Uf icms, decimal mva)
        {
            var percentuais = new List<PercentualEstadual>();

            // Each block repeats the same two steps: the gate in PodeGerarPercentual, then
            // GerarPercentuaisEstaduaisPorTipoCalculo, which may still return nothing if
            // validation fails.
            if (PodeGerarPercentual(icms.Uf_Am, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("AM", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Am.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Ac, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("AC", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Ac.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Al, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("AL", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Al.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Ap, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("AP", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Ap.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Ba, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("BA", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Ba.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Ce, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("CE", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Ce.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Df, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("DF", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Df.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Es, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("ES", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Es.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Go, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("GO", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Go.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Ma, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("MA", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Ma.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Mg, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("MG", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Mg.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Mt, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("MT", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Mt.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Ms, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("MS", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Ms.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Pa, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("PA", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Pa.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Pb, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("PB", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Pb.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Pe, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("PE", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Pe.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Pi, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("PI", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Pi.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Pr, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("PR", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Pr.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Rj, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("RJ", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Rj.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Rn, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("RN", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Rn.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Ro, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("RO", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Ro.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Rr, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("RR", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Rr.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Rs, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("RS", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Rs.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Sc, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("SC", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Sc.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Se, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("SE", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Se.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_Sp, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("SP", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_Sp.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            if (PodeGerarPercentual(icms.Uf_To, codigoSituacaoTributaria))
            {
                var percentuaisEstaduaisTipoCalculo = GerarPercentuaisEstaduaisPorTipoCalculo("TO", codigoSituacaoTributaria, icms.Base_Icms.ToDecimal(), icms.Uf_To.ToDecimal(), mva);
                percentuais.AddRange(percentuaisEstaduaisTipoCalculo);
            }

            // An empty result makes GerarTributacoesEstaduais skip this group entirely.
            return percentuais;
        }

        /// <summary>
        /// Set once by the constructor and never reassigned.
        /// </summary>
        public IEnumerable<TributacaoEstadual> TributacoesEstaduais { get; }
    }
}
