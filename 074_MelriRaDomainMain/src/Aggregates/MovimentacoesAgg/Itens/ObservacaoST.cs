using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public static class ObservacaoST
    {
        public static string ObterObservacaoSt(this IItemDocumentoFiscalProduto item)
        {
            string observacao = string.Empty;

            if (item.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge == 43)
            {
                item.Percentual.ToDo<IPercentualSubstituicaoTributaria>(percentualSt =>
                {
                    if (percentualSt.ValorBaseCalculoSt > decimal.Zero)
                        observacao = string.Format("MVA: {0:n2}% - BASE ST: {1:c2} - ICMS ST: {2:c2} ", percentualSt.PercentualMva, percentualSt.ValorBaseCalculoSt, percentualSt.ValorSt);
                });

                // This runs after the first callback, so when both bases are positive the
                // retained-ST text replaces the MVA text rather than being appended to it.
                item.Percentual.ToDo<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(percentualSt =>
                {
                    if (percentualSt.BaseCalculoStRetido > decimal.Zero)
                        observacao = string.Format("BASE ST RETIDO: {0:c2} - ICMS ST RETIDO: {1:c2} - ICMS SUBSTITUTO: {2:c2} ", percentualSt.BaseCalculoStRetido, percentualSt.ValorIcmsStRetido, percentualSt.ValorIcmsSubstituto);
                });
            }

            return observacao;
        }
    }
}
