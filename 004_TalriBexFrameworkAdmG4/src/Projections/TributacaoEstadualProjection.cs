/*
 * Converts AdmG4 fiscal classifications into state tax records for the Conversor. Each
 * classification becomes one record whose description repeats its numeric code. Each of its ICMS
 * rows whose state is found in Uf.Lista adds an internal and an interstate percentage, then a
 * CriarPercentual call with that state's IBGE code. Rows with unknown states are skipped, and
 * ValidarPercentuais runs once all rows are processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.Ufs;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections
{
    public static class TributacaoEstadualProjection
    {
        /// <summary>
        /// ToList converts eagerly, so a failure in any classification aborts the whole list after
        /// that classification is logged.
        /// </summary>
        public static IEnumerable<TributacaoEstadualConversao> ProjectListModelAsConversao(this IEnumerable<ClFiscal> tributacoesEstaduais)
        {
            return tributacoesEstaduais.Select(ProjectModelAsConversao).ToList();
        }

        #region Métodos Privados

        /// <summary>
        /// Projeta o percentual da AdmG4 para a Tributacao Estadual do Conversor. 
        /// </summary>
        private static void CriarPercentual(TributacaoEstadualConversao tributacaoEstadualConversao,
                                            ClFiscal tributacaoEstadual,
                                            IcmNorma percentual,
                                            TipoCalculo tipoCalculo)
        {
            // Both base reduction percentages are fixed at 100, and the two base calculation
            // modalities are constants passed by their enum names through GetNameEnum.
            decimal cem = 100;
            ModalidadeBaseCalculo modBaseCalculoNormal = ModalidadeBaseCalculo.MargemValorAgregado;
            ModalidadeBaseCalculoSt modBaseCalculoStNormal = ModalidadeBaseCalculoSt.ValorTabelado;

            // CST and origem come from the classification and the rates from the ICMS row.
            // Aliquota feeds both percentualAliquota and percentualAliquotaSt, AliqI feeds
            // percentualSt and PfCpUfDest feeds percentualFcp. valorPauta is zero, mensagem is
            // empty and cfop is constant.
            tributacaoEstadualConversao.SetarPercentual(cst: tributacaoEstadual.Sit_Tributaria.ToInt(),
                                                        tipo: tipoCalculo.GetNameEnum(),
                                                        origem: tributacaoEstadual.Origem.ToInt(),
                                                        modalidadeBaseCalculo: modBaseCalculoNormal.GetNameEnum(),
                                                        modalidadeBaseCalculoSt: modBaseCalculoStNormal.GetNameEnum(),
                                                        percentualReducaoBaseCalculo: cem,
                                                        percentualAliquota: percentual.Aliquota.ToDecimal(),
                                                        percentualMargem: percentual.Margem.ToDecimal(),
                                                        percentualSt: percentual.AliqI.ToDecimal(),
                                                        percentualReducaoBaseCalculoSt: cem,
                                                        percentualAliquotaSt: percentual.Aliquota.ToDecimal(),
                                                        percentualDiferimento: percentual.Percentual_Diferimento.ToDecimal(),
                                                        percentualFcp: percentual.PfCpUfDest.ToDecimal(),
                                                        valorPauta: 0m,
                                                        mensagem: string.Empty,
                                                        cfop: 5102);
        }

        /// <summary>
        /// Projeta a classificação fiscal da AdmG4 para a Tributacao Estadual do Conversor. 
        /// </summary>
        private static TributacaoEstadualConversao ProjectModelAsConversao(ClFiscal tributacaoEstadual)
        {
            try
            {
                var tributacaoFederalConversao = new TributacaoEstadualConversao();
                // The description is built from the converted code, e.g. code 12 gives "Tributação
                // Estadual N° 12".
                tributacaoFederalConversao.SetarTributacaoEstadual(codigo: tributacaoEstadual.Codigo.ToInt(),
                                                                   descricao: $"Tributação Estadual N° {tributacaoEstadual.Codigo.ToInt()}");

                foreach (IcmNorma icmNorma in tributacaoEstadual.Percentuais)
                {
                    Uf uf;
                    // A row whose Uf is not a key of Uf.Lista adds nothing, so a classification
                    // with no matching state reaches ValidarPercentuais with no percentages.
                    if ( !Uf.Lista.TryGetValue(icmNorma.Uf, out uf) )
                        continue;

                    // The Interna and Interestadual calls pass identical data and differ only in
                    // TipoCalculo; CriarPercentual on the record then follows with the state's
                    // IBGE code.
                    CriarPercentual(tributacaoEstadualConversao: tributacaoFederalConversao, percentual: icmNorma, tributacaoEstadual: tributacaoEstadual, tipoCalculo: TipoCalculo.Interna);

                    CriarPercentual(tributacaoEstadualConversao: tributacaoFederalConversao, percentual: icmNorma, tributacaoEstadual: tributacaoEstadual, tipoCalculo: TipoCalculo.Interestadual);

                    tributacaoFederalConversao.CriarPercentual(codigoIbge: uf.CodigoIbge);
                }

                // Validation sits inside the try, so a rejection is logged with the source
                // classification and rethrown with its code appended.
                tributacaoFederalConversao.ValidarPercentuais();
                return tributacaoFederalConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(tributacaoEstadual);
                throw new Exception($"{ex.Message} - Código Tributação Estadual - {tributacaoEstadual.Codigo}", ex.InnerException);
            }
        }

        #endregion
    }
}
