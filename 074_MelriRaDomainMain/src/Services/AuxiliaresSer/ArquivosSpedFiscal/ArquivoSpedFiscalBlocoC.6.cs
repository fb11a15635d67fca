/*
 * Builds the C190 analytic records under one C100 record for a fiscal note, writing one record for
 * each group of items that share CST, CFOP, the composes-total flag and ICMS rate, plus origin
 * where it is known. Product items with a linked product, product items without one, and service
 * items (from consumer electronic notes only) are grouped separately and written in that order.
 * Each product record has its values zeroed by the situation and composes-total flags. Its ICMS is
 * added to the running debit or credit totals, the ST and IPI parameters are applied, and FCP
 * values are passed on before the record is appended to the C100.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        /// <summary>
        /// Returns without output when the movement is not a NotaFiscal. registroC100 must already
        /// have IND_EMIT and COD_SIT filled, because both are read here.
        /// </summary>
        private static void GerarRegistrosC190(Movimentacao movimentacao, IRegistroC100 registroC100,
            ParametrosArquivoSpedFiscal parametros)
        {
            var nota = movimentacao as NotaFiscal;
            if (nota == null)
                return;

            // Only this computed situation decides whether values are reported. The debit and
            // credit checks below read registroC100.COD_SIT instead.
            var codSit = ObterSituacaoDocumentoFiscal(nota);
            // Own issue lets ST values through even when third-party ST is discarded, and
            // regardless of the modality parameter.
            var emissaoPropria = registroC100.IND_EMIT == EmitenteDoDocumentoFiscal._0;

            // Any note other than a NotaFiscalConsumidorEletronica yields an empty service list,
            // so the last loop writes nothing for it.
            var itensServico = HelperObject.Is<NotaFiscalConsumidorEletronica>(nota)
                ? nota.Itens.OfType<IItemDocumentoFiscalServico>()
                : Enumerable.Empty<IItemDocumentoFiscalServico>();

            // Equal tuple components fall into one group. Every tax field is a constant 0, so
            // service records carry only the summed operation value.
            var servicosAgrupados = itensServico
                .GroupBy(x => Tuple.Create(x.CstIcms, x.Cfop, x.CompoeTotal, x.AliquotaIcms, x.Origem),
                    (chave, itens) => new
                    {
                        CstIcms = chave.Item1,
                        Cfop = chave.Item2,
                        Origem = chave.Item5,
                        CompoeTotal = chave.Item3,
                        AliquotaIcms = chave.Item4,
                        VlOpr = itens.Sum(x => x.VlOpr),
                        VlBcIcms = 0,
                        VlIcms = 0,
                        VlBcIcmsSt = 0,
                        VlIcmsSt = 0,
                        VlRedBc = 0,
                        VlIpi = 0,
                        VlFcpOp = 0,
                        VlFcpSt = 0,
                        VlFcpRet = 0
                    })
                .ToList();

            // Origin is part of this key, so two items with the same CST, CFOP, flag and rate but
            // origins 0 and 1 produce two C190 records. Null FCP values count as 0 in the sums.
            var produtosComOrigem = nota.Itens.OfType<IItemDocumentoFiscalProduto>()
                .Where(x => x.Produto != null)
                .GroupBy(x => Tuple.Create(x.CstIcms, x.Cfop, x.CompoeTotal, x.AliquotaIcms, x.Origem),
                    (chave, itens) => new
                    {
                        CstIcms = chave.Item1,
                        Cfop = chave.Item2,
                        Origem = chave.Item5,
                        CompoeTotal = chave.Item3,
                        AliquotaIcms = chave.Item4,
                        VlOpr = itens.Sum(x => x.VlOpr),
                        VlBcIcms = itens.Sum(x => x.VlBcIcms),
                        VlIcms = itens.Sum(x => x.VlIcms),
                        VlBcIcmsSt = itens.Sum(x => x.VlBcIcmsSt),
                        VlIcmsSt = itens.Sum(x => x.VlIcmsSt),
                        VlRedBc = itens.Sum(x => x.VlRedBc),
                        VlIpi = itens.Sum(x => x.VlIpi),
                        VlFcpOp = itens.Sum(x => x.VlFcpOp.GetValueOrDefault()),
                        VlFcpSt = itens.Sum(x => x.VlFcpSt.GetValueOrDefault()),
                        VlFcpRet = itens.Sum(x => x.VlFcpRet.GetValueOrDefault())
                    })
                .ToList();

            // Items without a linked product are grouped without origin. Their CST is later
            // prefixed with a fixed "0".
            var produtosSemOrigem = nota.Itens.OfType<IItemDocumentoFiscalProduto>()
                .Where(x => x.Produto == null)
                .GroupBy(x => Tuple.Create(x.CstIcms, x.Cfop, x.CompoeTotal, x.AliquotaIcms),
                    (chave, itens) => new
                    {
                        CstIcms = chave.Item1,
                        Cfop = chave.Item2,
                        CompoeTotal = chave.Item3,
                        AliquotaIcms = chave.Item4,
                        VlOpr = itens.Sum(x => x.VlOpr),
                        VlBcIcms = itens.Sum(x => x.VlBcIcms),
                        VlIcms = itens.Sum(x => x.VlIcms),
                        VlBcIcmsSt = itens.Sum(x => x.VlBcIcmsSt),
                        VlIcmsSt = itens.Sum(x => x.VlIcmsSt),
                        VlRedBc = itens.Sum(x => x.VlRedBc),
                        VlIpi = itens.Sum(x => x.VlIpi),
                        VlFcpOp = itens.Sum(x => x.VlFcpOp.GetValueOrDefault()),
                        VlFcpSt = itens.Sum(x => x.VlFcpSt.GetValueOrDefault()),
                        VlFcpRet = itens.Sum(x => x.VlFcpRet.GetValueOrDefault())
                    })
                .ToList();

            foreach (var item in produtosComOrigem)
            {
                var doc = (IRegistroC190)registroC100.NovoRegistroC190();
                var compoeTotal = item.CompoeTotal;
                // Example: CompoeTotal true and codSit _8 gives false, so rate, base, ICMS,
                // reduction, ST, IPI and FCP are all zeroed.
                var considerarValores = compoeTotal && codSit != SituacaoDoDocumentoFiscal._8;

                var cst = item.CstIcms.ToString();
                // A three-character CST is used as is. Otherwise the origin is prepended to the
                // CST padded to two digits, e.g. CstIcms 0 with Origem 1 gives "100", and 60 with
                // Origem 0 gives "060".
                doc.CST_ICMS = cst.Length == 3 ? cst : item.Origem + cst.Completar(Direcao.Esquerda, 2, '0');
                doc.CFOP = item.Cfop;
                doc.ALIQ_ICMS = considerarValores ? item.AliquotaIcms : 0;
                // In this loop VL_OPR depends only on CompoeTotal, so a situation _8 note still
                // reports the operation value of its linked-product items.
                doc.VL_OPR = compoeTotal ? item.VlOpr : 0;
                doc.VL_BC_ICMS = considerarValores ? item.VlBcIcms : 0;
                doc.VL_ICMS = considerarValores ? item.VlIcms : 0;

                // Exit notes add to the debit unless COD_SIT is _1 or _7 or CFOP is 5605, and
                // entry notes with CFOP 1605 also add to it. The amount is the grouped
                // item.VlIcms, even when the record's VL_ICMS was zeroed.
                if (HelperObject.Is<IMovimentacaoSaida>(nota) && registroC100.COD_SIT != SituacaoDoDocumentoFiscal._1
                    && registroC100.COD_SIT != SituacaoDoDocumentoFiscal._7 && doc.CFOP != 5605)
                    SomarIcmsDebito(item.VlIcms);
                else if (HelperObject.Is<IMovimentacaoEntrada>(nota) && doc.CFOP == 1605)
                    SomarIcmsDebito(item.VlIcms);

                // Mirrors the debit rule: entry notes add to the credit unless COD_SIT is _1 or _7
                // or CFOP is 1605, and exit notes with CFOP 5605 also add to it.
                if (HelperObject.Is<IMovimentacaoEntrada>(nota) && registroC100.COD_SIT != SituacaoDoDocumentoFiscal._1
                    && registroC100.COD_SIT != SituacaoDoDocumentoFiscal._7 && doc.CFOP != 1605)
                    SomarIcmsCredito(item.VlIcms);
                else if (HelperObject.Is<IMovimentacaoSaida>(nota) && doc.CFOP == 5605)
                    SomarIcmsCredito(item.VlIcms);

                // When a third-party note's ST is discarded, VL_BC_ICMS_ST and VL_ICMS_ST are
                // never assigned and keep whatever NovoRegistroC190 set.
                if (emissaoPropria || !parametros.DesconsiderarIcmsStTerceiros)
                {
                    // Third-party notes report ST only under modality _1. Own-issue notes report
                    // it unless InformarIcmsStEmissaoPropria is off, in which case the next line
                    // overwrites it with 0.
                    doc.VL_BC_ICMS_ST = (parametros.Modalidade == ModalidadeSpedFiscal._1 || emissaoPropria) && considerarValores
                        ? item.VlBcIcmsSt : 0;
                    if (emissaoPropria && !parametros.InformarIcmsStEmissaoPropria)
                        doc.VL_BC_ICMS_ST = 0;

                    doc.VL_ICMS_ST = (parametros.Modalidade == ModalidadeSpedFiscal._1 || emissaoPropria) && considerarValores
                        ? item.VlIcmsSt : 0;
                    if (emissaoPropria && !parametros.InformarIcmsStEmissaoPropria)
                        doc.VL_ICMS_ST = 0;
                }

                doc.VL_RED_BC = considerarValores ? item.VlRedBc : 0;
                // IPI needs both the InformarValorIpi parameter and considerarValores.
                doc.VL_IPI = parametros.InformarValorIpi && considerarValores ? item.VlIpi : 0;

                var modelo = nota.Modelo.Codigo;
                // FCP is passed on only for models 55 and 65, issued on or after the cutoff date
                // in this condition, with values considered and at least one FCP sum above zero.
                if ((modelo == "55" || modelo == "65") && considerarValores
                    && nota.DataEmissao >= new DateTime(2019, 1, 1)
                    && (item.VlFcpOp > 0 || item.VlFcpSt > 0 || item.VlFcpRet > 0))
                    FuncaoQuandoSemComplementarFcp(item.VlFcpOp, item.VlFcpSt, item.VlFcpRet, doc, parametros);

                registroC100.AdicionarRegistroC190(doc);
            }

            // Follows the same rules as the loop above, apart from the fixed CST prefix and
            // VL_OPR.
            foreach (var item in produtosSemOrigem)
            {
                var doc = (IRegistroC190)registroC100.NovoRegistroC190();
                var compoeTotal = item.CompoeTotal;
                var considerarValores = compoeTotal && codSit != SituacaoDoDocumentoFiscal._8;

                var cst = item.CstIcms.ToString();
                // Example: CstIcms 40 gives "040"; a three-character CST is kept unchanged.
                doc.CST_ICMS = cst.Length == 3 ? cst : "0" + cst.Completar(Direcao.Esquerda, 2, '0');
                doc.CFOP = item.Cfop;
                doc.ALIQ_ICMS = considerarValores ? item.AliquotaIcms : 0;
                // Unlike the linked-product loop, VL_OPR here follows considerarValores, so
                // situation _8 zeroes it as well.
                doc.VL_OPR = considerarValores ? item.VlOpr : 0;
                doc.VL_BC_ICMS = considerarValores ? item.VlBcIcms : 0;
                doc.VL_ICMS = considerarValores ? item.VlIcms : 0;

                if (HelperObject.Is<IMovimentacaoSaida>(nota) && registroC100.COD_SIT != SituacaoDoDocumentoFiscal._1
                    && registroC100.COD_SIT != SituacaoDoDocumentoFiscal._7 && doc.CFOP != 5605)
                    SomarIcmsDebito(item.VlIcms);
                else if (HelperObject.Is<IMovimentacaoEntrada>(nota) && doc.CFOP == 1605)
                    SomarIcmsDebito(item.VlIcms);

                if (HelperObject.Is<IMovimentacaoEntrada>(nota) && registroC100.COD_SIT != SituacaoDoDocumentoFiscal._1
                    && registroC100.COD_SIT != SituacaoDoDocumentoFiscal._7 && doc.CFOP != 1605)
                    SomarIcmsCredito(item.VlIcms);
                else if (HelperObject.Is<IMovimentacaoSaida>(nota) && doc.CFOP == 5605)
                    SomarIcmsCredito(item.VlIcms);

                if (emissaoPropria || !parametros.DesconsiderarIcmsStTerceiros)
                {
                    doc.VL_BC_ICMS_ST = (parametros.Modalidade == ModalidadeSpedFiscal._1 || emissaoPropria) && considerarValores
                        ? item.VlBcIcmsSt : 0;
                    if (emissaoPropria && !parametros.InformarIcmsStEmissaoPropria)
                        doc.VL_BC_ICMS_ST = 0;

                    doc.VL_ICMS_ST = (parametros.Modalidade == ModalidadeSpedFiscal._1 || emissaoPropria) && considerarValores
                        ? item.VlIcmsSt : 0;
                    if (emissaoPropria && !parametros.InformarIcmsStEmissaoPropria)
                        doc.VL_ICMS_ST = 0;
                }

                doc.VL_RED_BC = considerarValores ? item.VlRedBc : 0;
                doc.VL_IPI = parametros.InformarValorIpi && considerarValores ? item.VlIpi : 0;

                var modelo = nota.Modelo.Codigo;
                if ((modelo == "55" || modelo == "65") && considerarValores
                    && nota.DataEmissao >= new DateTime(2019, 1, 1)
                    && (item.VlFcpOp > 0 || item.VlFcpSt > 0 || item.VlFcpRet > 0))
                    FuncaoQuandoSemComplementarFcp(item.VlFcpOp, item.VlFcpSt, item.VlFcpRet, doc, parametros);

                registroC100.AdicionarRegistroC190(doc);
            }

            // Service records skip the situation and composes-total checks: VL_OPR is always
            // reported and every tax field is 0. No debit, credit or FCP is added for them.
            foreach (var item in servicosAgrupados)
            {
                var doc = (IRegistroC190)registroC100.NovoRegistroC190();

                var cst = item.CstIcms.ToString();
                // The origin comes from the service item's group key, so services with different
                // origins give separate records.
                doc.CST_ICMS = cst.Length == 3 ? cst : item.Origem + cst.Completar(Direcao.Esquerda, 2, '0');
                doc.CFOP = item.Cfop;
                doc.ALIQ_ICMS = 0;
                doc.VL_OPR = item.VlOpr;
                doc.VL_BC_ICMS = 0;
                doc.VL_ICMS = 0;
                doc.VL_BC_ICMS_ST = 0;
                doc.VL_ICMS_ST = 0;
                doc.VL_RED_BC = 0;
                doc.VL_IPI = 0;

                registroC100.AdicionarRegistroC190(doc);
            }
        }
    }
}
