using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBlocoC
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreencherC100NotaFiscal(Movimentacao movimentacao, IRegistroC100 registroC100)
        {
            // contexto carries registroC110 so that the predicate contexto.hci, used in the All
            // check below, can test existing entries against the new record.
            vp contexto = new vp();
            // The as-cast gives null for any movimentacao that is not a DocumentoFiscalEletronico;
            // the next check decides whether that case ends the method.
            DocumentoFiscalEletronico documentoFiscalEletronico = movimentacao as DocumentoFiscalEletronico;
            if (nhZclVhDvtUR4sMafhnY(documentoFiscalEletronico))
            {
                return;
            }
            // The value read from the document here is the same one later written into the C110,
            // so a document failing this check gets no C110 at all.
            if (YGUwvShDhde8AcdtwAhl(BnHDf5hDu1XucypYwSdK(documentoFiscalEletronico)))
            {
                return;
            }
            contexto.registroC110 = (IRegistroC110)eqUkeuhDMsvTUGf46KLg(registroC100);
            RCOOZchDTSgWLyVXFaKr(contexto.registroC110, Nh4QYHhDfyWHTgngKD47(movimentacao).ToString());
            WGreMihDNy2WvjO01ZWH(contexto.registroC110, BnHDf5hDu1XucypYwSdK(documentoFiscalEletronico));
            // All returns true on an empty RegistroC110 collection, so the first C110 for a C100
            // always reaches the call below; later ones reach it only if every existing entry
            // satisfies contexto.hci.
            if (Enumerable.All<IRegistroC110>((IEnumerable<IRegistroC110>)registroC100.RegistroC110, new Func<IRegistroC110, bool>(contexto.hci)))
            {
                NYrSUwhDxFJsHhvvqNFo(registroC100, contexto.registroC110);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreencherRegistrosC170(Movimentacao movimentacao, IRegistroC100 registroC100, ParametrosArquivoEfdContribuicao parametros)
        {
            // The three context objects are linked (contextoRegistro.hcl to contextoItem,
            // contextoItem.hcj to contextoNota) and filled before the delegates hck, hct, hcw,
            // hcy, hdd and hde are created, because those delegates read the note, item and record
            // through these links.
            vs contextoNota = new vs();
            contextoNota.notaFiscal = movimentacao;
            // The enumerator is driven by hand so that the finally block can pass it to
            // zTLbmjhD3RTalXjq4ERm whether the loop ends normally or throws.
            IEnumerator<IItem> itens = contextoNota.notaFiscal.Itens.GetEnumerator();
            try
            {
                while (Hyo2EQhDPTycgChK0Kx8(itens))
                {
                    // New context objects for each item keep every delegate bound to its own item
                    // and record rather than to variables shared across iterations.
                    vq contextoItem = new vq();
                    contextoItem.hcj = contextoNota;
                    contextoItem.item = itens.Current;

                    vr contextoRegistro = new vr();
                    contextoRegistro.hcl = contextoItem;
                    contextoRegistro.registroC170 = (IRegistroC170)tcU9tWhDcaCqo0ch0Htb(registroC100);

                    iQM3IBhDIbVt2fTR5VYK(contextoRegistro.registroC170, qPlCfmhDjgi0m7sIkhcu(contextoRegistro.hcl.item));
                    YlEVfhhDq6RrRkSRpjO7(contextoRegistro.registroC170, rp2EXihDgENUsp1d89RR(Reqrc8hDtweTArrqFx1K(hXMlmGhDBb1RPcWJwYhw(contextoRegistro.hcl.item))));
                    tqHBxnhD4fXY5LNGW3dh(contextoRegistro.registroC170, JwMvR4hDmdX1x332uUlL(hXMlmGhDBb1RPcWJwYhw(contextoRegistro.hcl.item)));
                    // QTD and VL_DESC are stored as non-null decimals taken directly from the
                    // item.
                    contextoRegistro.registroC170.QTD = new decimal?(E1AcwYhDQpVLOKtynIMB(contextoRegistro.hcl.item));
                    i0HPwNhDAI5L3yfpA8UD(contextoRegistro.registroC170, RWsPI5hDwujROqHMFPsJ(rr41LXhDdq5Nd54Di4Xd(hXMlmGhDBb1RPcWJwYhw(contextoRegistro.hcl.item))));
                    ulpOw1hD5fjEpVh2WRNL(contextoRegistro.registroC170, lHyY4qhD22e88LO3Ok8g(contextoRegistro.hcl.item));
                    contextoRegistro.registroC170.VL_DESC = new decimal?(X1Cc16hD1WyvQlB8xU9o(contextoRegistro.hcl.item));
                    // This field gets the same literal for every item.
                    SUAqtKhDRc0k1s9DRvD7(contextoRegistro.registroC170, "999");

                    string codigoContabil;
                    // IItemDocumentoAuxiliarSaida items read the accounting code through one call
                    // and all other items through another; the product lookup below repeats the
                    // same split.
                    if (contextoRegistro.hcl.item is IItemDocumentoAuxiliarSaida)
                    {
                        codigoContabil = (string)VXOobghD9W00YxXwIkBh(hXMlmGhDBb1RPcWJwYhw(contextoRegistro.hcl.item));
                    }
                    else
                    {
                        codigoContabil = (string)hoqK2DhDs4qFeK7nBAUB(hXMlmGhDBb1RPcWJwYhw(contextoRegistro.hcl.item));
                    }

                    if (rEUTnbhDUc85YeyG67fF(codigoContabil))
                    {
                        // When the check above holds, the code is looked up again on the first
                        // ProdutoServicoEmpresa in NHUowPqcJC that matches the item; with no match
                        // FirstOrDefault gives null, and the next check decides whether the
                        // earlier code is kept.
                        ProdutoServicoEmpresa produtoServico = Enumerable.FirstOrDefault<ProdutoServicoEmpresa>(NHUowPqcJC, new Func<ProdutoServicoEmpresa, bool>(contextoRegistro.hcl.hck));
                        if (QMJVXOhDHhICtGRxOCkZ(produtoServico))
                        {
                            ProdutoEmpresa produto = HelperObject.To<ProdutoEmpresa>((object)produtoServico);
                            object dadosProduto = produto != null ? vMDwQNhDyGcm9CI3nI16(produto) : null;
                            object valor = null;
                            if (dadosProduto != null)
                            {
                                valor = contextoRegistro.hcl.item is IItemDocumentoAuxiliarSaida
                                    ? qNNoIRhDLnDTfotQATYD(dadosProduto)
                                    : A2eR9shDXFNkwg0ZuHZk(dadosProduto);
                            }
                            // Once a product passes the check, the earlier code is always
                            // replaced. A null ProdutoEmpresa, null product data or a null value
                            // all end as an empty string; for example, if HelperObject.To returns
                            // null, the record gets an empty code.
                            codigoContabil = (string)(valor ?? string.Empty);
                        }
                    }

                    z8hRMRhDe4GjhYY8pvXb(contextoRegistro.registroC170, codigoContabil);
                    // The final code, empty or not, is also passed to UyTS8ZhDaHLrILulM6iI, as the
                    // C175 loop does for each group.
                    UyTS8ZhDaHLrILulM6iI(codigoContabil);
                    HelperObject.ToDo<IItemDocumentoAuxiliarProduto>((object)contextoRegistro.hcl.item, new Action<IItemDocumentoAuxiliarProduto>(contextoRegistro.hct));
                    if (akwWSThDiKXgn76EUGue(parametros))
                    {
                        HelperObject.ToDo<IItemDocumentoAuxiliarProduto>((object)contextoRegistro.hcl.item, new Action<IItemDocumentoAuxiliarProduto>(contextoRegistro.hcw));
                    }
                    HelperObject.ToDo<IItemDocumentoFiscal>((object)contextoRegistro.hcl.item, new Action<IItemDocumentoFiscal>(contextoRegistro.hcy));
                    HelperObject.ToDo<IItemDocumentoAuxiliar>((object)contextoRegistro.hcl.item, new Action<IItemDocumentoAuxiliar>(contextoRegistro.hdd));
                    HelperObject.ToDo<NotaFiscalCompra>((object)contextoRegistro.hcl.hcj.notaFiscal, new Action<NotaFiscalCompra>(contextoRegistro.hde));
                    // The record is passed to registroC100 only after all of its fields have been
                    // set.
                    TwsJOChDKCS4LOhNhh1B(registroC100, contextoRegistro.registroC170);
                }
            }
            finally
            {
                if (itens != null)
                {
                    // This runs both on normal exit and when an exception is thrown.
                    zTLbmjhD3RTalXjq4ERm(itens);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreencherRegistrosC175(Movimentacao movimentacao, IRegistroC100 registroC100)
        {
            // OfType drops items that are not IItemDocumentoFiscalProduto, so a movimentacao with
            // none of them produces no C175 record.
            IEnumerable<IItemDocumentoFiscalProduto> itens = Enumerable.OfType<IItemDocumentoFiscalProduto>((IEnumerable)movimentacao.Itens);
            // Items are grouped on the five-part key from vm.gwi.gzn, and Po9oQ4GXRK reduces each
            // group to one bm value. Its named members (Cfop, CodigoContabil, operation and
            // discount values, and the PIS and COFINS CST, bases, rates and amounts) fill one C175
            // record, so items sharing a key yield a single record.
            IEnumerable<bm<int, decimal, decimal, int, decimal, decimal, decimal, int, decimal, decimal, decimal, string>> grupos =
                Enumerable.GroupBy<IItemDocumentoFiscalProduto, Tuple<int, int, int, decimal, decimal>, bm<int, decimal, decimal, int, decimal, decimal, decimal, int, decimal, decimal, decimal, string>>(
                    itens,
                    new Func<IItemDocumentoFiscalProduto, Tuple<int, int, int, decimal, decimal>>(vm.gwi.gzn),
                    new Func<Tuple<int, int, int, decimal, decimal>, IEnumerable<IItemDocumentoFiscalProduto>, bm<int, decimal, decimal, int, decimal, decimal, decimal, int, decimal, decimal, decimal, string>>(Po9oQ4GXRK));

            // ToList runs the grouping once, before any record is created.
            foreach (bm<int, decimal, decimal, int, decimal, decimal, decimal, int, decimal, decimal, decimal, string> grupo in Enumerable.ToList(grupos))
            {
                IRegistroC175 registroC175 = (IRegistroC175)wpFre5hD6yXtQiO0GdP6(registroC100);
                kMwATNhDVVg26erHXHqQ(registroC175, grupo.Cfop);
                ndmxQ1hDoHut81qG42fO(registroC175, grupo.CodigoContabil);
                UyTS8ZhDaHLrILulM6iI(grupo.CodigoContabil);
                registroC175.VL_OPR = new decimal?(grupo.VlOpr);
                registroC175.VL_DESC = new decimal?(grupo.VlDesc);
                O50ECnhD00ednfkpROWd(registroC175, grupo.CstPis);
                registroC175.VL_BC_PIS = new decimal?(grupo.VlBcPis);
                registroC175.ALIQ_PIS = new decimal?(grupo.AliqPis);
                registroC175.VL_PIS = new decimal?(grupo.VlPis);
                yfU43KhDbVH8msBVRUCn(registroC175, grupo.CstCofins);
                registroC175.VL_BC_COFINS = new decimal?(grupo.VlBcCofins);
                registroC175.ALIQ_COFINS = new decimal?(grupo.AliqCofins);
                registroC175.VL_COFINS = new decimal?(grupo.VlCofins);
                // Each C175 is passed to registroC100 only after all of its fields have been set.
                OsSWLnhDSLs87Clf2tgX(registroC100, registroC175);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PreencherNumeracoesInutilizadas(ObjectId idEmitente, object arquivo)
        {
            // contexto captures idEmitente so that the filter hdi can select this issuer's entries
            // from uOlojW2k6r.
            vu contexto = new vu();
            contexto.idEmitente = idEmitente;
            // As in the C170 loop, the enumerator is driven by hand and released in the finally
            // block.
            IEnumerator<Inutilizacao> inutilizacoes = Enumerable.Where<Inutilizacao>(uOlojW2k6r, new Func<Inutilizacao, bool>(contexto.hdi)).GetEnumerator();
            try
            {
                while (Hyo2EQhDPTycgChK0Kx8(inutilizacoes))
                {
                    Inutilizacao inutilizacao = inutilizacoes.Current;
                    // Both bounds are inclusive, and the upper bound is read again on every pass.
                    // A range from 10 to 12 gives three C100 records numbered 10, 11 and 12; a
                    // start above the end gives none.
                    for (long numero = t9PwyuhDGlBnaJ7qCF37(inutilizacao); numero <= YVfqyYhDEUSjfVSTfWL9(inutilizacao); numero++)
                    {
                        // Each number gets its own C100 from a call on arquivo. It is marked as
                        // outgoing, self-issued and with inutilized numbering, then handed back to
                        // arquivo once filled.
                        IRegistroC100 registroC100 = (IRegistroC100)Fq1dVdhDkQIjxIXyWrq5(arquivo);
                        eDRyThhDFEEU8ArQSDqX(registroC100, TipoDeOperacao.Saida);
                        FYdclPhDpfbrdcxkH4qH(registroC100, EmitenteDoDocumentoFiscal.EmissaoPropria);
                        CaV9rahDJBpYo2RD8hxi(registroC100, rp2EXihDgENUsp1d89RR((object)UiQdilhDZnEXWxuGKOXP(inutilizacao)));
                        yNlT1ehD8GyT7BmTyB6a(registroC100, Bkry0chDlLWfgd7hLpS8(inutilizacao));
                        aUnyVdhDri3H6kGlx8EF(registroC100, numero);
                        OjrTAFhDOLwlQERLSjsv(registroC100, SituacaoDoDocumentoFiscal.NumeracaoInutilizada);
                        FURLtghDngUFAMftGW1L(arquivo, registroC100);
                    }
                }
            }
            finally
            {
                if (inutilizacoes != null)
                {
                    zTLbmjhD3RTalXjq4ERm(inutilizacoes);
                }
            }
        }
    }
}
