/*
 * Builds the block C records of the EFD Contribuições file from the fiscal documents in
 * IMBoDatbfa: C485 summaries under a C405 record, C500 records for entry and purchase invoices
 * with their C501 (PIS) and C505 (COFINS) children, C860 records for electronic coupons with their
 * C870 item summaries, and the C990 closing record. Each method asks the parent record to create a
 * child, fills the child from item totals grouped by tax code and rate, and then adds it back to
 * the parent. Along the way, ArquivoEfdContribuicaoBloco0 is called to register the 0140 and 0500
 * records that the written rows refer to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBlocoC
    {
        /// <summary>
        /// Adds one C485 record to registroC405 for each distinct combination of COFINS CST,
        /// accounting code, COFINS rate and TipoTributacaoCofins among the ItemDocumentoFiscal
        /// entries of listaItens; items of any other type are ignored.
        /// </summary>
        private void CriarRegistrosC485(IEnumerable<IItem> listaItens, IRegistroC405 registroC405)
        {
            // The key is a Tuple, so grouping compares its parts by value; for example, two items
            // with CST 1, account "3.1", rate 7.6 and the same TipoTributacaoCofins, with totals
            // 100 and 50, give one record with VL_ITEM 150. COD_ITEM takes the fourth key part,
            // TipoTributacaoCofins.
            foreach (var item in listaItens
                .Where(itemLista => itemLista is ItemDocumentoFiscal)
                .OfType<ItemDocumentoFiscal>()
                .GroupBy(itemFiscal => new Tuple<int, string, decimal, string>(itemFiscal.CstCofins.To<int>(), itemFiscal.CodigoContabil, itemFiscal.AliquotaDoItemCofins, itemFiscal.TipoTributacaoCofins),
                    (chave, grupo) => new
                    {
                        CstCofins = chave.Item1,
                        CodItem = chave.Item4,
                        VlItem = grupo.Sum(itemGrupo => itemGrupo.Total),
                        AliqCofins = chave.Item3,
                        VlBcCofins = grupo.Sum(itemGrupo => itemGrupo.BcCofins),
                        ValorCofins = grupo.Sum(itemGrupo => itemGrupo.Cofins),
                        CodigoContabil = chave.Item2
                    })
                .ToList())
            {
                // Each C485 comes from registroC405's own factory method and is only attached by
                // AdicionarRegistroC485 once all of its fields are filled.
                var registroC485 = registroC405.CriarRegistroC485();
                registroC485.CST_COFINS = item.CstCofins;
                registroC485.COD_ITEM = item.CodItem;
                registroC485.VL_ITEM = item.VlItem;
                registroC485.ALIQ_COFINS = item.AliqCofins;
                registroC485.VL_BC_COFINS = item.VlBcCofins;
                registroC485.VL_COFINS = item.ValorCofins;
                registroC485.COD_CTA = item.CodigoContabil;
                // Registers the accounting code in block 0 (record 0500) so that the COD_CTA
                // written here has a matching entry.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0500(item.CodigoContabil);
                registroC405.AdicionarRegistroC485(registroC485);
            }
        }

        /// <summary>
        /// Writes one C500 record per NFe entry or purchase invoice of the given emitter, together
        /// with its PIS and COFINS breakdown, and attaches each to registroC010.
        /// </summary>
        private void CriarRegistrosC500(ParametrosArquivoEfdContribuicao parametros, ObjectId idEmitente, IRegistroC010 registroC010,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            var notasFiscais = new List<Movimentacao>();
            // Only DocumentoFiscal entries whose emitter Id equals idEmitente are taken from
            // IMBoDatbfa.
            notasFiscais.AddRange(IMBoDatbfa.OfType<DocumentoFiscal>().Where(documento => documento.Emitente.Id == idEmitente).ToListEmptyWhenNull());
            var notasFiscaisTotais = new List<Movimentacao>();
            // Union merges the electronic entry invoices with the purchase invoices and drops
            // duplicates, so a document matching both types is written once.
            notasFiscaisTotais.AddRange(notasFiscais.OfType<NotaFiscalEletronicaEntrada>().Union<Movimentacao>(notasFiscais.OfType<NotaFiscalCompra>()).ToListEmptyWhenNull());
            foreach (var notaFiscal in notasFiscaisTotais)
            {
                // Skips a purchase invoice when every item lacks a PIS or a COFINS accounting
                // code; since All is true on an empty list, a purchase invoice without items is
                // skipped as well.
                if(notaFiscal is NotaFiscalCompra && notaFiscal.Itens.All(item => item.CodigoContabilPis == null || item.CodigoContabilCofins == null))
                    continue;
                // Registers the participant of the invoice in block 0 (record 0140) before the
                // C500 record refers to it.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0140(notaFiscal, efdContribuicao, parametros);
                var registroC500 = registroC010.CriarRegistroC500();
                var notaFiscalDocumento = notaFiscal as DocumentoFiscal;
                registroC500.COD_PART = notaFiscal.Pessoa.PessoaReferencia.ToStringOrEmpty();
                registroC500.COD_MOD = notaFiscalDocumento.Modelo.Modelo;
                registroC500.COD_SIT = fadGcQlVBW(notaFiscal);
                registroC500.SER = notaFiscalDocumento.Serie;
                // The null-conditional access leaves SUB null when the document does not convert
                // to NotaFiscalCompra; DT_ENT below uses the same pattern with NotaFiscal.
                registroC500.SUB = notaFiscalDocumento.To<NotaFiscalCompra>()?.SubSerie;
                registroC500.NUM_DOC = notaFiscal.Numero;
                registroC500.DT_DOC = notaFiscal.DataHoraEmissao.Date;
                registroC500.DT_ENT = notaFiscalDocumento.To<NotaFiscal>()?.DataHoraEntradaSaida;
                registroC500.VL_DOC = notaFiscal.Total;
                registroC500.VL_ICMS = notaFiscalDocumento.TotalIcms;
                notaFiscalDocumento.ToDo<DocumentoFiscalEletronico>(documento => registroC500.COD_CONS = documento.TipoConsumo.To<int>());
                registroC500.VL_PIS = notaFiscalDocumento.TotalPis;
                registroC500.VL_COFINS = notaFiscalDocumento.TotalCofins;
                registroC500.CHV_DOCe = notaFiscalDocumento.ObterChaveAcesso();
                // C501 and C505 read COD_MOD from registroC500, so both have to run after COD_MOD
                // is set above.
                this.CriarRegistrosC501(notaFiscal, registroC500);
                this.CriarRegistrosC505(notaFiscal, registroC500);
                registroC010.AdicionarRegistroC500(registroC500);
            }
        }

        /// <summary>
        /// Adds one C501 record to registroC500 for each distinct pair of PIS CST and PIS rate
        /// among the IItemDocumentoAuxiliar items of the invoice, summing item value, base and PIS
        /// amount.
        /// </summary>
        private void CriarRegistrosC501(Movimentacao movimentacao, IRegistroC500 registroC500)
        {
            // For example, items with CST 50 and rate 1.65 worth 200 and 300 merge into one C501
            // with VL_ITEM 500, while a third item at CST 50 and rate 0 gets its own record.
            foreach (var item in movimentacao.Itens
                .OfType<IItemDocumentoAuxiliar>()
                .GroupBy(itemDocumento => new Tuple<int, decimal>(itemDocumento.CstPis.To<int>(), itemDocumento.AliqPis),
                    (chave, grupo) => new
                    {
                        CstPis = chave.Item1,
                        AliqPis = chave.Item2,
                        ValorPis = grupo.Sum(itemGrupo => itemGrupo.ValorPis),
                        VlBcPis = grupo.Sum(itemGrupo => itemGrupo.VlBcPis),
                        VlItem = grupo.Sum(itemGrupo => itemGrupo.VlItem)
                    })
                .ToList())
            {
                var registroC501 = registroC500.CriarRegistroC501();
                registroC501.CST_PIS = item.CstPis;
                registroC501.VL_ITEM = item.VlItem;
                // The nature of the credit base follows the parent's model: "06" gives
                // EnergiaEletricaTermica, and any other model gives
                // OutrasOperacoesComDireitoCredito.
                registroC501.NAT_BC_CRED = registroC500.COD_MOD == "06"
                    ? CodigoBaseCalculoCredito.EnergiaEletricaTermica
                    : CodigoBaseCalculoCredito.OutrasOperacoesComDireitoCredito;
                registroC501.VL_BC_PIS = item.VlBcPis;
                registroC501.ALIQ_PIS = item.AliqPis;
                registroC501.VL_PIS = item.ValorPis;
                registroC500.AdicionarRegistroC501(registroC501);
            }
        }

        /// <summary>
        /// Works like CriarRegistrosC501, but for COFINS, adding one C505 per distinct pair of
        /// COFINS CST and COFINS rate.
        /// </summary>
        private void CriarRegistrosC505(Movimentacao movimentacao, IRegistroC500 registroC500)
        {
            // Grouping by CST and rate uses value equality of the Tuple, so the rate 7.6 and the
            // rate 7.60 fall into the same group.
            foreach (var item in movimentacao.Itens
                .OfType<IItemDocumentoAuxiliar>()
                .GroupBy(itemDocumento => new Tuple<int, decimal>(itemDocumento.CstCofins.To<int>(), itemDocumento.AliqCofins),
                    (chave, grupo) => new
                    {
                        CstCofins = chave.Item1,
                        AliqCofins = chave.Item2,
                        ValorCofins = grupo.Sum(itemGrupo => itemGrupo.ValorCofins),
                        VlBcCofins = grupo.Sum(itemGrupo => itemGrupo.VlBcCofins),
                        VlItem = grupo.Sum(itemGrupo => itemGrupo.VlItem)
                    })
                .ToList())
            {
                var registroC505 = registroC500.CriarRegistroC505();
                registroC505.CST_COFINS = item.CstCofins;
                registroC505.VL_ITEM = item.VlItem;
                registroC505.NAT_BC_CRED = registroC500.COD_MOD == "06"
                    ? CodigoBaseCalculoCredito.EnergiaEletricaTermica
                    : CodigoBaseCalculoCredito.OutrasOperacoesComDireitoCredito;
                registroC505.VL_BC_COFINS = item.VlBcCofins;
                registroC505.ALIQ_COFINS = item.AliqCofins;
                registroC505.VL_COFINS = item.ValorCofins;
                registroC500.AdicionarRegistroC505(registroC505);
            }
        }

        /// <summary>
        /// Writes one C860 record per combination of model, series and emission date among the
        /// electronic coupons of the emitter, each followed by C870 summaries of the items of the
        /// coupons in that combination.
        /// </summary>
        private void CriarRegistrosC860(ParametrosArquivoEfdContribuicao parametros, ObjectId idEmitente, IRegistroC010 registroC010,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            var notasFiscais = new List<Movimentacao>();
            notasFiscais.AddRange(IMBoDatbfa.OfType<CupomFiscalEletronico>().Where(cupom => cupom.Emitente.Id == idEmitente));
            // The series is CondigoSerie from the metadata when SerieSat is empty and the document
            // is NFCE, otherwise SerieSat; MetaDados has to be a CupomFiscalEletronicoMetaDados in
            // that case, or the cast throws. DOC_INI and DOC_FIM are the lowest and highest coupon
            // numbers as long, so coupons 101, 102 and 105 on the same day give 101 and 105.
            foreach (var combinacaoItem in notasFiscais
                .GroupBy(cupom => new Tuple<string, string, DateTime>(cupom.Modelo.Modelo, cupom.SerieSat=="" && cupom.TipoDocumento==TipoDocumento.NFCE?((CupomFiscalEletronicoMetaDados)cupom.MetaDados).CondigoSerie : cupom.SerieSat, cupom.DataHoraEmissao.Date))
                .Select(g => new
                {
                    CodMod = g.Key.Item1,
                    NrSat = g.Key.Item2,
                    DtDoc = g.Key.Item3,
                    DocIni = g.Min(cupom => cupom.NumeroComo<long>()),
                    DocFim = g.Max(cupom => cupom.NumeroComo<long>())
                })
            )
            {
                var registroC860 = registroC010.CriarRegistroC860();
                registroC860.COD_MOD = combinacaoItem.CodMod;
                registroC860.NR_SAT = combinacaoItem.NrSat;
                registroC860.DT_DOC = combinacaoItem.DtDoc;
                registroC860.DOC_INI = combinacaoItem.DocIni;
                registroC860.DOC_FIM = combinacaoItem.DocFim;
                var itens = new List<IItem>();
                // Selects the coupons of the current combination again using the same series
                // expression as the grouping key; if the two expressions ever differ, a C860 is
                // written without its coupons or items.
                foreach (var notaFiscal in notasFiscais.Where(cupom=>cupom.Modelo.Modelo == combinacaoItem.CodMod && (cupom.SerieSat == "" && cupom.TipoDocumento==TipoDocumento.NFCE?((CupomFiscalEletronicoMetaDados)cupom.MetaDados).CondigoSerie : cupom.SerieSat) == combinacaoItem.NrSat && cupom.DataHoraEmissao.Date == combinacaoItem.DtDoc))
                {
                    ArquivoEfdContribuicaoBloco0.CriarRegistro0140(notaFiscal, efdContribuicao, parametros);
                    itens.AddRange(notaFiscal.Itens);
                }
                // The items of all coupons in the combination are pooled here, so C870 sums across
                // coupons and not per coupon.
                this.CriarRegistrosC870(registroC860, itens);
                registroC010.AdicionarRegistroC860(registroC860);
            }
        }

        /// <summary>
        /// Adds one C870 record to registroC860 for each distinct combination of CFOP, accounting
        /// code, PIS and COFINS CST, PIS and COFINS rate and unit of measure among the
        /// ItemDocumentoFiscal entries of itens.
        /// </summary>
        private void CriarRegistrosC870(IRegistroC860 registroC860, IEnumerable<IItem> itens)
        {
            // Item value, discount, bases and tax amounts are summed within a group, and the key
            // parts are copied as they are; COD_ITEM takes the seventh part, UnidadeMedida.
            foreach (var item in itens
                .OfType<ItemDocumentoFiscal>()
                .GroupBy(itemFiscal => new Tuple<int, string, int, int, decimal, decimal, string>(itemFiscal.Cfop, itemFiscal.CodigoContabil, itemFiscal.CstPis.To<int>(), itemFiscal.CstCofins.To<int>(), itemFiscal.AliquotaDoItemPis, itemFiscal.AliquotaDoItemCofins, itemFiscal.UnidadeMedida),
                    (chave, grupo) => new
                    {
                        Cfop = chave.Item1,
                        VlItem = grupo.Sum(itemGrupo => itemGrupo.Total),
                        VlDesc = grupo.Sum(itemGrupo => itemGrupo.TotalDesconto),
                        CodItem = chave.Item7,
                        CstPis = chave.Item3,
                        VlBcPis = grupo.Sum(itemGrupo => itemGrupo.BcPis),
                        AliqPis = chave.Item5,
                        VlPis = grupo.Sum(itemGrupo => itemGrupo.Pis),
                        CstCofins = chave.Item4,
                        VlBcCofins = grupo.Sum(itemGrupo => itemGrupo.BcCofins),
                        AliqCofins = chave.Item6,
                        VlCofins = grupo.Sum(itemGrupo => itemGrupo.Cofins),
                        CodCta = chave.Item2
                    }))
            {
                var registroC870 = registroC860.CriarRegistroC870();
                registroC870.CFOP = item.Cfop;
                registroC870.VL_ITEM = item.VlItem;
                registroC870.VL_DESC = item.VlDesc;
                registroC870.COD_ITEM = item.CodItem;
                // The CSTs were converted to int for the key and go back to text with the
                // invariant culture, so a CST of 1 is written as "1".
                registroC870.CST_PIS = item.CstPis.ToString(CultureInfo.InvariantCulture);
                registroC870.VL_BC_PIS = item.VlBcPis;
                registroC870.ALIQ_PIS = item.AliqPis;
                registroC870.VL_PIS = item.VlPis;
                registroC870.CST_COFINS = item.CstCofins.ToString(CultureInfo.InvariantCulture);
                registroC870.VL_BC_COFINS = item.VlBcCofins;
                registroC870.ALIQ_COFINS = item.AliqCofins;
                registroC870.VL_COFINS = item.VlCofins;
                registroC870.COD_CTA = item.CodCta;
                // Registers the accounting code in block 0 (record 0500), as in the C485 path.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0500(item.CodCta);
                registroC860.AdicionarRegistroC870(registroC870);
            }
        }

        /// <summary>
        /// Adds the block C closing record through the file version's BlocoC.
        /// </summary>
        private void CriarRegistroC990(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoC.CriarRegistroC990();
        }
    }
}
