/*
 * Builds the Block C records of an EFD-Contribuições file for one emitter from the movements held
 * in IMBoDatbfa and zrkoHLxx8t. Manual invoices issued are summarised per model into C380 records,
 * with PIS lines in C381 children and COFINS lines in C385 children. Each purchase invoice becomes
 * one C395 record with one C396 child per item. Fiscal-printer data is grouped per ECF device into
 * C400 records, with one C405 per daily R02 reading and PIS lines in C481. Every method builds its
 * child records first and then attaches the parent to its container, and documents that contribute
 * items are also passed to CriarRegistro0140.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.Comum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBlocoC
    {
        #region Notas Fiscais Emissão

        /// <summary>
        /// Emits one C380 per distinct document model among this emitter's NotaFiscalManual
        /// movements. Tuple&lt;string&gt; compares by value, so documents with the same model
        /// string fall into the same group.
        /// </summary>
        private void CriarRegistroC380(ParametrosArquivoEfdContribuicao parametros, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, MongoDB.Bson.ObjectId idEmitente, IRegistroC010 blocoC)
        {
            // Any DocumentoFiscal whose Pessoa.IdEmitente matches is kept here, but only the
            // NotaFiscalManual subset copied below feeds the records.
            var listaDocumento = new System.Collections.Generic.List<Movimentacao>(
                IMBoDatbfa.OfType<DocumentoFiscal>().Where(x => x.Pessoa.IdEmitente == idEmitente));

            var listaRegistroC380 = new System.Collections.Generic.List<Movimentacao>();
            listaRegistroC380.AddRange(listaDocumento.OfType<NotaFiscalManual>());

            // Date and number ranges are the minimum and maximum over the group, and VL_DOC sums
            // every document's total, cancelled ones included. VL_DOC_CANC repeats the sum over
            // only the documents whose status reports IsCancelado.
            foreach (
                var combinacaoModelo in listaRegistroC380.OfType<DocumentoFiscal>().GroupBy(registroC380
                    => new Tuple<string>(registroC380.Modelo.Modelo),
                    (key, group)
                        => new
                               {
                                   Modelo = key.Item1,
                                   DtDocInicial = @group.Min(x => x.DataHoraEntradaSaida),
                                   DtDocFinal = @group.Max(x => x.DataHoraEntradaSaida),
                                   NumDocInicial = @group.Min(x => x.Numero).ToInt64OrNegative1Default(),
                                   NumDocFinal = @group.Max(x => x.Numero).ToInt64OrNegative1Default(),
                                   VlDocumento = @group.Sum(x => x.Total),
                                   VlDocumentoCancelados = @group.Where(x => x.Status.IsCancelado()).Sum(x => x.Total)
                               })
                    .ToList())
            {
                var registroC380 = blocoC.CriarRegistroC380();

                registroC380.COD_MOD = combinacaoModelo.Modelo;
                registroC380.DT_DOC_INI = combinacaoModelo.DtDocInicial;
                registroC380.DT_DOC_FIN = combinacaoModelo.DtDocFinal;
                registroC380.NUM_DOC_INI = combinacaoModelo.NumDocInicial;
                registroC380.NUM_DOC_FIN = combinacaoModelo.NumDocFinal;
                registroC380.VL_DOC = combinacaoModelo.VlDocumento;
                registroC380.VL_DOC_CANC = combinacaoModelo.VlDocumentoCancelados;

                var listaItens = new System.Collections.Generic.List<Main.Aggregates.MovimentacoesAgg.Itens.IItem>();

                // Rescans the whole list for documents of this model, so each document is
                // registered in Block 0 and contributes its items under exactly one C380.
                foreach (var documento in listaRegistroC380
                    .Where(docs =>
                           docs.To<DocumentoFiscal>().Modelo.Modelo == combinacaoModelo.Modelo))
                {
                    ArquivoEfdContribuicaoBloco0.CriarRegistro0140(documento, efdContribuicao, parametros);

                    listaItens.AddRange(documento.Itens);
                }

                // Both calls read the same merged item list, so each item is counted once for PIS
                // and once for COFINS under this C380.
                CriarRegistroC381(listaItens, registroC380);
                CriarRegistroC385(listaItens, registroC380);

                // The parent is attached only after its C381 and C385 children have been added to
                // it.
                blocoC.AdicionarRegistroC380(registroC380);
            }
        }

        /// <summary>
        /// Groups the items by CFOP, COFINS CST and COFINS rate, and writes one C385 per group.
        /// Items that are not ItemDocumentoFiscal are dropped by OfType.
        /// </summary>
        private void CriarRegistroC385(System.Collections.Generic.IEnumerable<Main.Aggregates.MovimentacoesAgg.Itens.IItem> listaItens,
            IRegistroC380 registroC380)
        {
            // An unset CST is rendered as "-1" and rewritten to "99". CFOP is part of the key but
            // is not written, so two CFOPs with the same CST and rate still give separate records.
            // VL_ITEM is Total minus discount plus freight, insurance and surcharge. For example,
            // 100 - 10 + 5 + 2 + 3 gives 100.
            foreach (var itemC385 in listaItens.OfType<ItemDocumentoFiscal>().GroupBy(itemDoc =>
                new Tuple<int, string, decimal>(itemDoc.Cfop.ToInt(false),
                    itemDoc.CstCofins.PisCofins.IntegerToString().Replace("-1", "99"),
                    itemDoc.Cofins.PercentualTributacao),
                (key, group) => new
                                {
                                    CstCofins = key.Item2,
                                    CodItem = group.FirstOrDefault().ProdutoServico.CodigoBarra,
                                    VlItem = group.Sum(x => x.Total - x.ValorDesconto + x.ValorFrete + x.ValorSeguro + x.ValorAcrescimo),
                                    AliqCofins = key.Item3,
                                    VlBcCofins = group.Sum(x => x.Cofins.ValorTributado),
                                    ValorCofins = group.Sum(x => x.Cofins.ValorTotalTributo)
                                }).ToList())
            {
                var registroC385 = registroC380.CriarRegistroC385();

                registroC385.CST_COFINS = itemC385.CstCofins;
                registroC385.COD_ITEM = itemC385.CodItem;
                registroC385.VL_ITEM = itemC385.VlItem;
                registroC385.ALIQ_COFINS = itemC385.AliqCofins;
                registroC385.VL_BC_COFINS = itemC385.VlBcCofins;
                registroC385.VL_COFINS = itemC385.ValorCofins;

                registroC380.AdicionarRegistroC385(registroC385);
            }
        }

        /// <summary>
        /// Mirrors CriarRegistroC385, using the PIS CST, PIS rate and PIS amounts instead of the
        /// COFINS fields, with the same grouping key and VL_ITEM formula.
        /// </summary>
        private void CriarRegistroC381(System.Collections.Generic.IEnumerable<Main.Aggregates.MovimentacoesAgg.Itens.IItem> listaItens,
            IRegistroC380 registroC380)
        {
            foreach (var itemC381 in listaItens.OfType<ItemDocumentoFiscal>().GroupBy(itemDoc =>
                new Tuple<int, string, decimal>(itemDoc.Cfop.ToInt(false),
                    itemDoc.CstPis.PisCofins.IntegerToString().Replace("-1", "99"),
                    itemDoc.Pis.PercentualTributacao),
                (key, group) => new
                                {
                                    CstPis = key.Item2,
                                    CodItem = group.FirstOrDefault().ProdutoServico.CodigoBarra,
                                    VlItem = group.Sum(x => x.Total - x.ValorDesconto + x.ValorFrete + x.ValorSeguro + x.ValorAcrescimo),
                                    AliqPis = key.Item3,
                                    VlBcPis = group.Sum(x => x.Pis.ValorTributado),
                                    ValorPis = group.Sum(x => x.Pis.ValorTotalTributo)
                                }).ToList())
            {
                var registroC381 = registroC380.CriarRegistroC381();

                registroC381.CST_PIS = itemC381.CstPis;
                registroC381.COD_ITEM = itemC381.CodItem;
                registroC381.VL_ITEM = itemC381.VlItem;
                registroC381.ALIQ_PIS = itemC381.AliqPis;
                registroC381.VL_BC_PIS = itemC381.VlBcPis;
                registroC381.VL_PIS = itemC381.ValorPis;

                registroC380.AdicionarRegistroC381(registroC381);
            }
        }

        #endregion

        #region Notas Fiscais Entrada

        /// <summary>
        /// Unlike C380, nothing is aggregated here: every NotaFiscalCompra of this emitter yields
        /// its own C395, in the order the source enumerates them.
        /// </summary>
        private void CriarRegistroC395(ParametrosArquivoEfdContribuicao parametros, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, MongoDB.Bson.ObjectId idEmitente, IRegistroC010 blocoC)
        {
            System.Collections.Generic.List<Movimentacao> notaFiscalEntradaManual = IMBoDatbfa.OfType<NotaFiscalCompra>().Where(x => x.Pessoa.IdEmitente == idEmitente).ToList<Movimentacao>();

            foreach (var doc in notaFiscalEntradaManual)
            {
                ArquivoEfdContribuicaoBloco0.CriarRegistro0140(doc, efdContribuicao, parametros);

                var registroC395 = blocoC.CriarRegistroC395();

                registroC395.COD_MOD = doc.To<DocumentoFiscal>().Modelo.Modelo;
                // ToStringOrEmpty is used on the referenced person, so a document without one gets
                // an empty participant code rather than a null.
                registroC395.COD_PART = doc.Pessoa.PessoaReferencia.ToStringOrEmpty();
                registroC395.SER = doc.To<DocumentoFiscal>().Serie;
                registroC395.SUB_SER = doc.To<NotaFiscalCompra>().SubSerie;
                registroC395.NUM_DOC = doc.Numero;
                registroC395.DT_DOC = doc.To<NotaFiscalCompra>().DataHoraEntradaSaida;
                registroC395.VL_DOC = doc.Total;

                foreach (var item in doc.Itens)
                {
                    CriarRegistroC396(item, registroC395);
                }

                blocoC.AdicionarRegistroC395(registroC395);
            }
        }

        /// <summary>
        /// Creates the C396 for one purchase item and attaches it to the given C395.
        /// </summary>
        private void CriarRegistroC396(Main.Aggregates.MovimentacoesAgg.Itens.IItem item, IRegistroC395 registroC395)
        {
            IRegistroC396 registroC396 = registroC395.CriarRegistroC396();

            item.ToDo<ItemDocumentoFiscal>(itemDocFiscal =>
            {
                registroC396.COD_ITEM = itemDocFiscal.ProdutoServico.CodigoBarra;
                registroC396.COD_CTA = itemDocFiscal.ProdutoServico.CodigoContabil;

                // GetValueReal falls back to Desconhecido, which is not in the list, so an item
                // without a credit-base code gets a null discount. The discount is kept only for
                // the six listed acquisition, energy and rent codes.
                if (itemDocFiscal.CodigoBaseCalculoCredito.GetValueReal(CodigoBaseCalculoCredito.Desconhecido).IsIn(
                    CodigoBaseCalculoCredito.AquisicaoBensDestinadosARevenda,
                    CodigoBaseCalculoCredito.AquisicaoBensMateriasPrimas,
                    CodigoBaseCalculoCredito.AquisicaoBensUtilizadosComoInsumo,
                    CodigoBaseCalculoCredito.AquisicaoServicosUtilizadosComoInsumo,
                    CodigoBaseCalculoCredito.EnergiaEletrica,
                    CodigoBaseCalculoCredito.AlugueisPredioTributacaoNormal))
                {
                    registroC396.VL_DESC = itemDocFiscal.ValorDesconto;
                }
                else
                {
                    registroC396.VL_DESC = null;
                }
            });

            // Set after the callback and unconditionally, so every C396 carries this code
            // regardless of the item's own credit-base code.
            registroC396.CodigoBaseCalculoCredito = CodigoBaseCalculoCredito.BaseCalculoVendaNaoCumulativo;

            registroC395.AdicionarRegistroC396(registroC396);
        }
        #endregion

        #region Cupom Fiscal
        /// <summary>
        /// Collects the R02 readings of this emitter's PAF-ECF records and emits one C400 per
        /// device. A device is identified by the four values model, ECF model, manufacturing number
        /// and sequential number.
        /// </summary>
        private void CriarRegistroC400(ParametrosArquivoEfdContribuicao parametros, ObjectId idEmitente, IRegistroC010 blocoC, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            var listaEcf = zrkoHLxx8t.Where(x => x.Pessoa.IdEmitente == idEmitente)
                .Select(x => x.RegistroPafEcf).OfType<IRegistroR02>()
                .ToListEmptyWhenNull();

            // The result selector only copies the four key values into an Ecf. The readings
            // themselves are looked up again below with the same four-field match.
            foreach (var ecf in listaEcf.GroupBy(reg => new Tuple<string, string, string, int>(reg.Modelo, reg.ModeloEcf, reg.NumeroFabricacaoEcf, reg.NumeroSequencialEcf),
                    (key, group) =>
                    new Ecf(key.Item1, key.Item2, key.Item3, key.Item4)).ToListEmptyWhenNull())
            {
                // Filters on all four key fields, so it returns exactly the members of this
                // device's group. Each reading is then handed to CriarRegistroC405.
                var listaRegC405 =
                    listaEcf.Where(
                        reg =>
                        reg.Modelo == ecf.Modelo && reg.NumeroSequencialEcf == ecf.NumeroSequencialEcf
                        && reg.NumeroFabricacaoEcf == ecf.NumeroFabricacaoEcf && reg.ModeloEcf == ecf.ModeloEcf);

                var registroC400 = blocoC.CriarRegistroC400();

                registroC400.COD_MOD = ecf.Modelo;
                registroC400.ECF_MOD = ecf.ModeloEcf;
                registroC400.ECF_FAB = ecf.NumeroFabricacaoEcf;
                registroC400.ECF_CX = ecf.NumeroSequencialEcf;

                foreach (var registroR02 in listaRegC405)
                {
                    CriarRegistroC405(registroR02, registroC400, parametros, efdContribuicao);
                }

                // A C400 is attached even when every reading is skipped by CriarRegistroC405, in
                // which case it has no C405 children.
                blocoC.AdicionarRegistroC400(registroC400);
            }
        }

        /// <summary>
        /// Produces one C405 for a daily reading, filled with the reading's counters and totals,
        /// and links it to the receipts printed on that device that day.
        /// </summary>
        private void CriarRegistroC405(IRegistroR02 registroR02, IRegistroC400 registroC400, ParametrosArquivoEfdContribuicao parametros, ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // Readings with zero or negative gross daily sales are skipped entirely: no C405 is
            // created and no receipt is examined.
            if (registroR02.VendaBrutaDiaria <= 0)
                return;

            var registroC405 = registroC400.CriarRegistroC405();

            registroC405.DT_DOC = registroR02.DataDoMovimento;
            registroC405.CRO = registroR02.CRO;
            registroC405.CRZ = registroR02.CRZ;
            registroC405.NUM_COO_FIN = registroR02.NumeroCooFinal;
            registroC405.GT_FIN = registroR02.GtFinal;
            registroC405.VL_BRT = registroR02.VendaBrutaDiaria;

            // A receipt matches when its DataEntradaSaida equals the reading's DataDoMovimento and
            // its equipment sequential, manufacturing number and model all equal the reading's.
            var listaCupomFiscal = IMBoDatbfa.OfType<CupomFiscal>().Where(x => x.DataEntradaSaida == registroR02.DataDoMovimento
                 && x.Equipamento.Sequencial == registroR02.NumeroSequencialEcf
                 && x.Equipamento.Fabricacao == registroR02.NumeroFabricacaoEcf
                 && x.Equipamento.Modelo == registroR02.ModeloEcf);

            var listaItens = new System.Collections.Generic.List<Main.Aggregates.MovimentacoesAgg.Itens.IItem>();

            // Receipts with a total of zero or less neither reach Block 0 nor contribute items.
            foreach (var cupom in listaCupomFiscal.Where(x => x.Total > 0))
            {
                ArquivoEfdContribuicaoBloco0.CriarRegistro0140(cupom, efdContribuicao, parametros);

                listaItens.AddRange(cupom.Itens);
            }

            // Each item reaches both the PIS and the COFINS children of this C405.
            CriarRegistroC481(listaItens, registroC405);
            CriarRegistroC485(listaItens, registroC405);


            registroC400.AdicionarRegistroC405(registroC405);
        }

        /// <summary>
        /// Groups the receipt items by CFOP, PIS CST, PIS rate and accounting code, and writes one
        /// C481 per group. Each group's accounting code is also passed to CriarRegistro0500.
        /// </summary>
        private void CriarRegistroC481(System.Collections.Generic.IEnumerable<Main.Aggregates.MovimentacoesAgg.Itens.IItem> listaItens, IRegistroC405 registroC405)
        {
            // Here VL_ITEM omits freight, unlike C381. Base and tax count only items whose
            // TributoPisId equals OperacaoTributavel; other items add zero. Tax is rounded per
            // item before summing. For example, a base of 33.33 at rate 1.65 gives 0.549945, which
            // rounds to 0.55.
            foreach (var item in listaItens.Where(x => x is ItemDocumentoFiscal).OfType<ItemDocumentoFiscal>().GroupBy(itemDoc => new Tuple<int, string, decimal, string>
                (itemDoc.Cfop.ToInt(false), itemDoc.CstPis.PisCofins.IntegerToString().Replace("-1", "99"), itemDoc.Pis.PercentualTributacao, itemDoc.ProdutoServico.CodigoContabil),
                (key, group) => new
                                {
                                    CstPis = key.Item2,
                                    AliqPis = key.Item3,
                                    CodigoContabil = key.Item4,
                                    CodItem = group.FirstOrDefault().ProdutoServico.CodigoBarra,
                                    VlItem = group.Sum(x => x.Total - x.ValorDesconto + x.ValorSeguro + x.ValorAcrescimo),
                                    VlBcPis = group.Sum(x => x.TributoPisId == (int)TPisCumulativo.OperacaoTributavel ? x.Pis.ValorTributado : 0),
                                    ValorPis = group.Sum(x => decimal.Round(x.TributoPisId == (int)TPisCumulativo.OperacaoTributavel ? (x.Pis.ValorTributado * (key.Item3 / 100)) : 0, 2)),
                                }).ToList())
            {
                var registroC481 = registroC405.CriarRegistroC481();

                registroC481.CST_PIS = item.CstPis;
                registroC481.VL_ITEM = item.VlItem;
                registroC481.VL_BC_PIS = item.VlBcPis;
                registroC481.ALIQ_PIS = item.AliqPis;
                registroC481.VL_PIS = item.ValorPis;
                registroC481.COD_ITEM = item.CodItem;
                registroC481.COD_CTA = item.CodigoContabil;

                // Called once per group, so an accounting code shared by several groups is passed
                // more than once.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0500(item.CodigoContabil);

                registroC405.AdicionarRegistroC481(registroC481);
            }
        }
        #endregion
    }
}
