/*
 * Turns one group of fiscal document items, together with the key they were grouped by, into a
 * single aggregate row. Each of the four builders copies the key's fields into the result
 * unchanged, sums the item-level amounts over the group, and resolves an accounting code, either
 * from the key or by matching the first item's product Id against NHUowPqcJC. The result is handed
 * to the constructor of bm, br, bs or bw in a fixed argument order, so reordering arguments
 * silently shifts values between columns.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao {

    public partial class ArquivoEfdContribuicaoBlocoC {

        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoEfdContribuicaoBlocoC() {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the ICMS-ST aggregate for one key: key items 1, 2, 4, 3 and 5 fill positions 1,
        /// 4, 6, 8 and 10, and every other decimal is a sum over the group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bm<int, decimal, decimal, int, decimal, decimal, decimal, int, decimal, decimal, decimal, string> CriarAgrupamentoIcmsSt(Tuple<int, int, int, decimal, decimal> key, IEnumerable<IItemDocumentoFiscalProduto> group) {
            // Materializes the group once so the several Sum calls below don't each re-enumerate
            // it; an input that is already an array is reused as is.
            var coll1 = group as IItemDocumentoFiscalProduto[] ?? group.ToArray();
            var a = key.Item1;
            decimal b = coll1.Sum(x => x.BaseCalculoIcmsSt);
            decimal c = coll1.Sum(x => x.AliquotaIcmsSt);
            var d = key.Item2;
            decimal e = coll1.Sum(x => x.ValorIcmsSt);
            decimal f = key.Item4;
            decimal g = coll1.Sum(x => x.BaseCalculoIcmsStRetido);
            decimal h = key.Item5;
            var i = key.Item3;
            decimal j = coll1.Sum(x => x.IcmsPagoAnteriormente);
            decimal k = coll1.Sum(x => x.BaseCalculoFecop);
            // The code comes first from the first item's own product; if that is null, the product
            // is looked up in NHUowPqcJC by Id, taking CodigoContabil for an
            // IItemDocumentoAuxiliarSaida item and CodigoContabilEntrada otherwise, with an empty
            // string as the last fallback.
            var m = coll1.FirstOrDefault()?.ProdutoServico?.CodigoContabil ??
                    (group.FirstOrDefault() is IItemDocumentoAuxiliarSaida
                        ? NHUowPqcJC.FirstOrDefault(x => x.Id == group.FirstOrDefault().ProdutoServico.Id)
                              ?.To<ProdutoEmpresa>()?.Produto?.CodigoContabil
                        : NHUowPqcJC.FirstOrDefault(x => x.Id == group.FirstOrDefault().ProdutoServico.Id)
                              ?.To<ProdutoEmpresa>()?.Produto?.CodigoContabilEntrada) ?? string.Empty;

            // i (key.Item3) is passed before j, and h (key.Item5) after it, so the argument order
            // does not follow the variable letters.
            return new bm<int, decimal, decimal, int, decimal, decimal, decimal, int, decimal, decimal, decimal, string>(a, b, c, d, e, f, g, i, j, h, k, m);
        }

        /// <summary>
        /// Builds the FECOP aggregate: key items 1 to 3 pass through, while IcmsFecop,
        /// BaseCalculoIcmsFecop and AliquotaInternaUf are summed, e.g. two items with IcmsFecop
        /// 1.50 and 2.25 give c = 3.75.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private br<int, string, decimal, decimal, decimal, decimal, string> CriarAgrupamentoFecop(Tuple<int, string, decimal, string> key, IEnumerable<ItemDocumentoFiscal> group) {
            var coll1 = group as ItemDocumentoFiscal[] ?? group.ToArray();
            var a = key.Item1;
            var b = key.Item2;
            decimal c = coll1.Sum(x => x.IcmsFecop);
            decimal d = coll1.Sum(x => x.BaseCalculoIcmsFecop);
            decimal e = key.Item3;
            decimal f = coll1.Sum(x => x.AliquotaInternaUf);
            // A key.Item4 that IsNullOrEmpty does not flag is used directly as the code; only
            // otherwise is the first item's product looked up in NHUowPqcJC, and a null anywhere
            // in that chain yields an empty string.
            var g = key.Item4.IsNullOrEmpty() ? NHUowPqcJC.FirstOrDefault(x => x.Id == group.FirstOrDefault().ProdutoServico.Id)
                ?.To<ProdutoEmpresa>()?.Produto?.CodigoContabil ?? string.Empty : key.Item4;
            return new br<int, string, decimal, decimal, decimal, decimal, string>(a, b, c, d, e, f, g);
        }

        /// <summary>
        /// Same shape as CriarAgrupamentoFecop, but sums the retained ST base and value
        /// (ValorBaseSTRetido, ValorICMSSTRetido) instead of the FECOP amounts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bs<int, string, decimal, decimal, decimal, decimal, string> CriarAgrupamentoStRetido(Tuple<int, string, decimal, string> key, IEnumerable<ItemDocumentoFiscal> group) {
            var coll1 = group as ItemDocumentoFiscal[] ?? group.ToArray();
            var a = key.Item1;
            var b = key.Item2;
            decimal c = coll1.Sum(x => x.ValorBaseSTRetido);
            decimal d = coll1.Sum(x => x.ValorICMSSTRetido);
            decimal e = key.Item3;
            decimal f = coll1.Sum(x => x.AliquotaInternaUf);
            // Same code rule as CriarAgrupamentoFecop: key.Item4 wins unless empty, then the
            // NHUowPqcJC lookup, then an empty string.
            var g = key.Item4.IsNullOrEmpty() ? NHUowPqcJC.FirstOrDefault(x => x.Id == group.FirstOrDefault().ProdutoServico.Id)
                ?.To<ProdutoEmpresa>()?.Produto?.CodigoContabil ?? string.Empty : key.Item4;
            return new bs<int, string, decimal, decimal, decimal, decimal, string>(a, b, c, d, e, f, g);
        }

        /// <summary>
        /// Builds the ICMS/IPI aggregate: key items 1, 2, 3, 5, 4 and 6 fill positions 1, 4, 5, 7,
        /// 9 and 11, and the ICMS, IPI and retained-ST bases and values are summed as pairs in
        /// between.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bw<int, decimal, decimal, string, int, decimal, decimal, decimal, int, decimal, decimal, decimal, string> CriarAgrupamentoIcmsIpi(Tuple<int, string, int, int, decimal, decimal, string> key, IEnumerable<ItemDocumentoFiscal> group) {
            var coll1 = group as ItemDocumentoFiscal[] ?? group.ToArray();
            var a = key.Item1;
            decimal b = coll1.Sum(x => x.ValorBaseIcm);
            decimal c = coll1.Sum(x => x.ValorIcms);
            var d = key.Item2;
            var e = key.Item3;
            decimal f = coll1.Sum(x => x.ValorBaseIpi);
            decimal g = key.Item5;
            decimal h = coll1.Sum(x => x.ValorIpi);
            var i = key.Item4;
            decimal j = coll1.Sum(x => x.ValorBaseStRetido);
            decimal k = key.Item6;
            decimal l = coll1.Sum(x => x.ValorStRetido);
            // key.Item7 supplies the code when not empty; otherwise the same NHUowPqcJC lookup and
            // empty-string fallback as the other builders apply.
            var m = key.Item7.IsNullOrEmpty() ? NHUowPqcJC.FirstOrDefault(x => x.Id == group.FirstOrDefault().ProdutoServico.Id)
                ?.To<ProdutoEmpresa>()?.Produto?.CodigoContabil ?? string.Empty : key.Item7;

            return new bw<int, decimal, decimal, string, int, decimal, decimal, decimal, int, decimal, decimal, decimal, string>(a, b, c, d, e, f, g, h, i, j, k, l, m);
        }

        #endregion
    }
}
