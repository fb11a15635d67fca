/*
 * Builds the SPED Fiscal C190 records, which are analytical totals, for one fiscal document and
 * attaches them to the C100 record most recently added to block C. The contract's product list is
 * grouped by tax situation code, CFOP, whether the operation counts toward the invoice total, ICMS
 * rate and origin, and the item values are summed per group. Own-issue status, cancellation and
 * the file parameters decide which amounts are zeroed or filtered. Each group then becomes one
 * record with comma-decimal text fields, so a C100 record must already exist before this runs.
 */
using System;
using System.Globalization;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        #region Registro C190

        /// <summary>
        /// Runs once per document after its C100 is created; codSit only affects the rate chosen
        /// for the grouping key, and modDocumentoFiscal is not read here.
        /// </summary>
        public void GerarGrupoCMovimentacaoItens(IContrato abstractContrato, string modDocumentoFiscal, bool emissaoPropria, ParametrosArquivoSpedFiscal parametros, SituacaoDoDocumentoFiscal codSit = SituacaoDoDocumentoFiscal.NormalRegular)
        {
            // Computes the first four parts of the grouping key: the CST/CSOSN code, the CFOP
            // code, the total-composition flag and the ICMS rate. Items whose percentual is not an
            // IPercentualTributado always get rate 0, so they group with other zero-rate items of
            // the same CST and CFOP.
            Func<IItemDocumentoFiscalProduto, Tuple<int, int, bool, decimal>> chaveRegistroC190 = item =>
            {
                decimal aliqIcms;

                if (parametros.CstCsosnNaoEscriturarIcms.Any())
                {
                    // For own-issue documents, the rate is 0 when the document is cancelled or
                    // entry zeroing is on; otherwise the item's own rate is used.
                    if (emissaoPropria)
                        aliqIcms = codSit == SituacaoDoDocumentoFiscal.Cancelado || parametros.ZerarValoresIcmsEntradas
                            ? 0
                            : (item.Percentual as IPercentualTributado)?.PercentualIcms ?? 0;
                    else
                        aliqIcms = codSit == SituacaoDoDocumentoFiscal.Cancelado || parametros.ZerarValoresIcmsEntradas || !HelperBool.In(item.Percentual.SituacaoTributaria.Codigo, parametros.CstCsosnNaoEscriturarIcms.ToArray())
                            ? (item.Percentual as IPercentualTributado)?.PercentualIcms ?? 0
                            : 0;
                }
                else
                {
                    // With no CST/CSOSN exclusion list, the rate is 0 for cancelled documents and
                    // for third-party documents with entry zeroing on; own-issue documents ignore
                    // the zeroing flag here.
                    aliqIcms = codSit == SituacaoDoDocumentoFiscal.Cancelado || (!emissaoPropria && parametros.ZerarValoresIcmsEntradas)
                        ? 0
                        : (item.Percentual as IPercentualTributado)?.PercentualIcms ?? 0;
                }

                return new Tuple<int, int, bool, decimal>(item.Percentual.SituacaoTributaria.Codigo, item.OperacaoFiscal.Cfop.Codigo, item.OperacaoFiscal.CompoeTotalNota, aliqIcms);
            };

            // Origin is added as a fifth key part but is never written to the record. Two groups
            // that differ only by origin or by the total flag therefore produce two C190 lines
            // with the same CST, CFOP and rate. The ICMS, reduction and ST totals are 0 for
            // third-party documents with zeroing on. For third-party documents with an exclusion
            // list, these totals are summed only from percentuals whose code is outside the list,
            // taken by interface type. The exempt/other ICMS, IPI and accessory expenses are 0
            // whenever zeroing is on, even for own-issue documents, while the other-base total and
            // BaseIcms are always summed.
            var registrosC190 = abstractContrato.ListaDeProdutosOrdemServicoAdicionados
                .GroupBy(item =>
                         {
                             var chave = chaveRegistroC190(item);
                             return new Tuple<int, int, bool, decimal, int>(chave.Item1, chave.Item2, chave.Item3, chave.Item4, item.Origem);
                         },
                         (chave, grouped) => new
                         {
                             chave.Item5,
                             chave.Item1,
                             chave.Item2,
                             chave.Item3,
                             chave.Item4,
                             BaseIcms = grouped.Sum(x => x.Base),
                             ValorIcms = (!emissaoPropria && parametros.ZerarValoresIcmsEntradas) ? 0 :
                                         !parametros.CstCsosnNaoEscriturarIcms.Any() || emissaoPropria
                                             ? grouped.Sum(x => x.Icms)
                                             : grouped.Select(x => x.Percentual).Where(y => !HelperBool.In(y.SituacaoTributaria.Codigo, parametros.CstCsosnNaoEscriturarIcms.ToArray())).OfType<IPercentualTributado>().Sum(x => x.Icms),
                             ReducaoBaseCalculo = (!emissaoPropria && parametros.ZerarValoresIcmsEntradas) ? 0 :
                                                  !parametros.CstCsosnNaoEscriturarIcms.Any() || emissaoPropria
                                                      ? grouped.Sum(x => x.ValorReducaoBaseCalculo)
                                                      : grouped.Select(x => x.Percentual).Where(y => !HelperBool.In(y.SituacaoTributaria.Codigo, parametros.CstCsosnNaoEscriturarIcms.ToArray())).OfType<IPercentualTributado>().Sum(x => x.ValorReducaoBaseCalculo),
                             BaseIcmsST = (!emissaoPropria && parametros.ZerarValoresIcmsEntradas) ? 0 :
                                          !parametros.CstCsosnNaoEscriturarIcms.Any() || emissaoPropria
                                              ? grouped.Sum(x => x.BaseIcmsSt) + grouped.Sum(x => x.BaseIcmsStSimplesNacional)
                                              : grouped.Select(x => x.Percentual).Where(y => !HelperBool.In(y.SituacaoTributaria.Codigo, parametros.CstCsosnNaoEscriturarIcms.ToArray())).OfType<IPercentualSubstituicaoTributaria>().Sum(x => x.BaseReducaoSubstituicaoTributaria) +
                                                grouped.Select(x => x.Percentual).Where(y => !HelperBool.In(y.SituacaoTributaria.Codigo, parametros.CstCsosnNaoEscriturarIcms.ToArray())).OfType<IGrupoIcmsSn500>().Sum(x => x.BaseVlrIcmsSubstituicaoTributaria),
                             ValorIcmsSt = (!emissaoPropria && parametros.ZerarValoresIcmsEntradas) ? 0 :
                                           !parametros.CstCsosnNaoEscriturarIcms.Any() || emissaoPropria
                                               ? grouped.Sum(x => x.CalcIcmSt) + grouped.Sum(x => x.CalcIcmStSimplesNacional)
                                               : grouped.Select(x => x.Percentual).Where(y => !HelperBool.In(y.SituacaoTributaria.Codigo, parametros.CstCsosnNaoEscriturarIcms.ToArray())).OfType<IPercentualSubstituicaoTributaria>().Sum(x => x.Icms) +
                                                 grouped.Select(x => x.Percentual).Where(y => !HelperBool.In(y.SituacaoTributaria.Codigo, parametros.CstCsosnNaoEscriturarIcms.ToArray())).OfType<IGrupoIcmsSn500>().Sum(x => x.VlrIcmsSubstituicaoTributaria),
                             ValorBaseIsentaOutras = emissaoPropria || !parametros.ZerarValoresIcmsEntradas ? grouped.Sum(x => x.BaseIcmsIsentaOutras) : 0,
                             ValorBaseOutrasIcms = grouped.Sum(x => x.BaseIcmsOutras),
                             VlrIcmsIsentaOutras = !parametros.ZerarValoresIcmsEntradas ? grouped.Sum(x => x.IcmsIsentoOutras) : 0,
                             ValorIpi = !parametros.ZerarValoresIcmsEntradas ? grouped.Sum(x => x.CalcIpi) : 0,
                             DespAcessorias = !parametros.ZerarValoresIcmsEntradas ? grouped.Sum(x => x.DespesasAcessorias) : 0
                         });

            // Groups come out in order of their first appearance in the product list.
            foreach (var item in registrosC190)
            {
                // A rate of 18 becomes 0.18 and formats as "0,1800"; a zero rate leaves the field
                // empty. VlrOpr adds the base, the ST base, the ICMS, the ICMS ST, the IPI and the
                // expenses, and adds the exempt/other amounts only for own-issue documents. For
                // example, a third-party group with base 100, ICMS 18, IPI 5 and expenses 2 gives
                // "125,00".
                var arquivo = new ArquivoSpedFiscalBlocoCRegistroC190
                {
                    CstIcms = item.Item1.ToString("000"), // Código da Situação Tributária, conforme a Tabela indicada no item 4.3.1
                    Cfop = Convert.ToString(item.Item2),  // Código fiscal de operação e prestação
                    AliqIcms = item.Item4 > 0
                        ? (item.Item4 / 100).ToString("f4").Replace(".", ",")
                        : string.Empty, // Alíquota do ICMS
                    VlrOpr = (item.BaseIcms + item.BaseIcmsST + item.ValorIcms + item.ValorIcmsSt + item.ValorIpi + (emissaoPropria ? item.ValorBaseIsentaOutras + item.ValorBaseOutrasIcms + item.VlrIcmsIsentaOutras : 0) + item.DespAcessorias).ToString("f2", new CultureInfo("pt-BR")).Replace(".", ",") // Valor total das mercadorias + Outras despesas
                };

                // With pt-BR and "f2" the text already uses a comma and no thousands separator, so
                // 1234.5 becomes "1234,50".
                arquivo.VlrBcIcms = item.BaseIcms.ToString("f2", new CultureInfo("pt-BR")).Replace(".", ","); // Valor da base de calculo do ICMS
                arquivo.VlrIcms = item.ValorIcms.ToString("f2", new CultureInfo("pt-BR")).Replace(".", ","); // Valor do Crédito do ICMS

                arquivo.VlrBcIcmsSt = item.BaseIcmsST.ToString("f2", new CultureInfo("pt-BR")).Replace(".", ","); // Valor da base de calculo do ICMS ST
                arquivo.VbrIcmsSt = item.ValorIcmsSt.ToString("f2", new CultureInfo("pt-BR")).Replace(".", ",");  // Valor do ICMS ST

                // RedBc is assigned only for a positive reduction; otherwise it keeps whatever
                // default the record type gives it.
                if (item.ReducaoBaseCalculo > 0)
                    arquivo.RedBc = Convert.ToString(item.ReducaoBaseCalculo.ToString("f2", new CultureInfo("pt-BR")).Replace(".", ",")); //Valor da base de calculo caso possua redução de icms

                arquivo.VlrIpi = item.ValorIpi.ToString("f2", new CultureInfo("pt-BR")).Replace(".", ","); // Valor do Crédito do IPI

                // Appends to the last element of the C100 array; with an empty array the index is
                // -1 and this throws as soon as any group exists.
                _arquivoSpedFiscal.BlocoC.ArquivoSpedFiscalBlocoCRegistroC100[_arquivoSpedFiscal.BlocoC.ArquivoSpedFiscalBlocoCRegistroC100.Length - 1].ListaRegistrosC190.Add(arquivo);
            }
        }
        #endregion
    }
}
