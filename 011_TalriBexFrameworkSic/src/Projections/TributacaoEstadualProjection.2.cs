/*
 * Converts TributacaoEstadual records into TributacaoEstadualConversao objects. The ICMS
 * percentages are grouped by UF code: for each UF, every matching percentage is staged with
 * SetarPercentual and then committed with CriarPercentual(uf), and ValidarPercentuais runs once
 * all UFs are done.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;

namespace TalriBex.FrameworkSic.Projections
{
    public static class TributacaoEstadualProjection
    {
        public static IEnumerable<TributacaoEstadualConversao> ProjectListModelAsConversao(this IEnumerable<TributacaoEstadual> tributacoesEstaduais)
        {
            return tributacoesEstaduais.Select(ProjectModelAsConversao).ToList();
        }
        public static TributacaoEstadualConversao ProjectModelAsConversao(this TributacaoEstadual tributacaoEstadual)
        {
            var caract = new TributacaoEstadualConversao();
            caract.SetarTributacaoEstadual(tributacaoEstadual.Id, tributacaoEstadual.Descricao);

            // Distinct keeps first-seen order. For UFs 35, 35, 41, the loop handles UF 35 with two
            // entries, then UF 41 with one.
            foreach (var ufCodigoIbge in tributacaoEstadual.Percentuais.Select(p => p.UfCodigoIbge).Distinct().ToList())
            {
                foreach (var entidadePercentualIcms in tributacaoEstadual.Percentuais.Where(p => p.UfCodigoIbge == ufCodigoIbge))
                {
                    // PercentualBaseDeCalculo fills both the ICMS and the ST base slots; Cfop
                    // comes from the parent record, not from the percentage entry.
                    caract.SetarPercentual(
                    entidadePercentualIcms.CodigoSituacaoTributaria,
                        entidadePercentualIcms.TipoCalculo.GetNameEnum(), //Simples, Normal
                    entidadePercentualIcms.OrigemMercadoria,
                    entidadePercentualIcms.ModalidadeBaseCalculo.GetNameEnum(),//Icms
                    entidadePercentualIcms.ModalidadeBaseCalculoSt.GetNameEnum(),//Sub
                    entidadePercentualIcms.PercentualBaseDeCalculo,
                    entidadePercentualIcms.Percentual,
                    entidadePercentualIcms.Mva,
                    0,
                    entidadePercentualIcms.PercentualBaseDeCalculo,//Bc St
                        entidadePercentualIcms.PercentualCreditoSimplesNacional,
                    0,
                    0,
                    0,
                        string.Empty,
                            tributacaoEstadual.Cfop
                       );
                }
                // Runs after all of this UF's entries have been staged, so it closes this UF's
                // group before the next UF starts.
                caract.CriarPercentual(ufCodigoIbge);
            }

            // Runs once, after every UF group has been created.
            caract.ValidarPercentuais();
            return caract;
        }
    }
}
