/*
 * Builds SPED Fiscal block C records for two sources: manual invoices become C350 records with
 * C370 items, and ECF data becomes C400 records with C405 children. Manual invoices are written
 * only under profile A. ECF records come from grouping the collection omVTSveqhn by ECF identity,
 * and each matching R02 entry yields one C405. The C410, C420, C460 and C490 children of a C405
 * are built only when daily gross sales are positive. Each item processed also goes through
 * ArquivoSpedFiscalBloco0.CriarRegistro0200Movimentacao. Every child is filled before its parent
 * is added to C001.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.Comum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        private static void CriarRegistroC001NotasModeloManual(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, IEnumerable<Movimentacao> movimentacoes)
        {
            // Invoices whose regime is InscricaoEnquadradaEmRegimeEspecial or
            // InscricaoEnquadradaEmRegimeNormal are left out. The result is a list, so the Any
            // check and the loop enumerate the source only once.
            var nfManuais = movimentacoes.OfType<NotaFiscalManual>()
                .Where(p => p.RegimeEspecial != RegimeEspecialEstado.InscricaoEnquadradaEmRegimeEspecial &&
                            p.RegimeEspecial != RegimeEspecialEstado.InscricaoEnquadradaEmRegimeNormal)
                .ToListEmptyWhenNull();

            // Any profile other than A, or an empty filtered list, writes no C350 at all.
            if (parametros.PerfilSpedFiscal != PerfilSpedFiscal.Perfil_A || !nfManuais.Any())
            {
                return;
            }

            foreach (var notaFiscalManual in nfManuais)
            {
                var registroC350 = spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC350();

                registroC350.SER = notaFiscalManual.Serie;
                // The sub-series is always written as an empty string.
                registroC350.SUB_SER = string.Empty;
                registroC350.NUM_DOC = notaFiscalManual.Numero;
                registroC350.DT_DOC = notaFiscalManual.DataHoraEmissao;
                registroC350.CNPJ_CPF = notaFiscalManual.Pessoa.CpfCnpj;
                // Merchandise value adds products and services, for example 100 + 20 = 120. VL_DOC
                // takes the invoice Total as a separate value.
                registroC350.VL_MERC = notaFiscalManual.TotalProdutos + notaFiscalManual.TotalServicos;
                registroC350.VL_DOC = notaFiscalManual.Total;
                registroC350.VL_DESC = notaFiscalManual.TotalDescontos;
                // PIS and COFINS each add the product and service parts of the tax.
                registroC350.VL_PIS = notaFiscalManual.TotalPisProdutos + notaFiscalManual.TotalPisServicos;
                registroC350.VL_COFINS = notaFiscalManual.TotalCofinsProdutos + notaFiscalManual.TotalCofinsServicos;

                // The C370 items and other children are attached before the C350 is added to C001
                // on the line below.
                CriarRegistroC350Itens(notaFiscalManual, registroC350, spedFiscal, parametros);
                CriarRegistroC350RegistrosFilhos(notaFiscalManual, registroC350);

                spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC350(registroC350);
            }
        }

        private static void CriarRegistroC350Itens(NotaFiscalManual notaFiscalManual, IRegistroC350 registroPai, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, ParametrosArquivoSpedFiscal parametros)
        {
            // Only items implementing IItemDocumentoFiscal become C370 lines; any other item is
            // skipped.
            foreach (var item in notaFiscalManual.Itens.OfType<IItemDocumentoFiscal>())
            {
                // The item's product is passed to the block 0 builder so that COD_ITEM has a
                // matching 0200 entry; the last argument is null.
                ArquivoSpedFiscalBloco0.CriarRegistro0200Movimentacao(item, parametros, spedFiscal, null);

                var itemNF = registroPai.CriarRegistroC370();

                itemNF.NUM_ITEM = item.Numero;
                itemNF.COD_ITEM = item.ProdutoServico.CodigoInterno.ToStringOrEmpty();
                itemNF.QTD = item.Quantidade;
                itemNF.UNID = item.ProdutoServico.UnidadeMedida.Sigla;
                itemNF.VL_ITEM = item.TotalBruto;
                itemNF.VL_DESC = item.TotalDesconto;

                registroPai.AdicionarRegistroC370(itemNF);
            }
        }

        private static void CriarRegistroC001ResumosMovimentacoesPorEcf(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, IEnumerable<Movimentacao> movimentacoes)
        {
            // One Ecf is created per distinct combination of model, ECF model, manufacturing
            // number and sequential number. For example, three R02 entries from the same printer
            // on three days give one Ecf.
            var ecfsGroup = omVTSveqhn.GroupBy(r => new Tuple<string, string, string, int>(r.Modelo, r.ModeloEcf, r.NumeroFabricacaoEcf, r.NumeroSequencialEcf), (chave, registros) => new Ecf(chave.Item1, chave.Item2, chave.Item3, chave.Item4)).ToListEmptyWhenNull();

            foreach (var ecf in ecfsGroup)
            {
                // R02 entries are matched on model and manufacturing number. ECF model is compared
                // only when the group's ECF model is not blank.
                var listaR02 = omVTSveqhn.Where(r => r.Modelo == ecf.Modelo && (string.IsNullOrWhiteSpace(ecf.ModeloEcf) || r.ModeloEcf == ecf.ModeloEcf) && r.NumeroFabricacaoEcf == ecf.NumeroFabricacaoEcf && r.NumeroFabricacaoEcf == ecf.NumeroFabricacaoEcf).ToListEmptyWhenNull();

                var registroC400 = spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC400();

                registroC400.COD_MOD = ecf.Modelo;
                registroC400.ECF_MOD = ecf.ModeloEcf;
                registroC400.ECF_FAB = ecf.NumeroFabricacaoEcf;
                registroC400.ECF_CX = ecf.NumeroSequencialEcf;

                // Each matched R02 entry adds one C405 under this C400.
                foreach (var registroR02 in listaR02)
                {
                    CriarRegistroC405(registroR02, registroC400, ecf, movimentacoes, parametros, spedFiscal);
                }

                spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC400(registroC400);
            }
        }

        private static void CriarRegistroC405(IRegistroR02 registroR02, IRegistroC400 registroC400, Ecf ecf, IEnumerable<Movimentacao> movimentacoes, ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            var registroC405 = registroC400.CriarRegistroC405();

            registroC405.DT_DOC = registroR02.DataDoMovimento;
            registroC405.CRO = registroR02.CRO;
            registroC405.CRZ = registroR02.CRZ;
            registroC405.NUM_COO_FIN = registroR02.NumeroCooFinal;
            registroC405.GT_FIN = registroR02.GtFinal;
            registroC405.VL_BRT = registroR02.VendaBrutaDiaria;

            // The C405 is added even when VendaBrutaDiaria is zero or negative; in that case it
            // carries no children and no 0200 records are produced.
            if (registroR02.VendaBrutaDiaria > 0)
            {
                // A coupon is taken if any of its items matches the R02's branch, station and ECF
                // identity and was included on the movement date. Both bounds use the same date,
                // so this is an equality check. DataDoMovimento must have a value here.
                var cuponsFiscais = movimentacoes.OfType<CupomFiscal>().Where(p => p.Itens.OfType<IItemDocumentoFiscal>().Any(i => i.FilialId == registroR02.FilialId && i.EstacaoId == registroR02.EstacaoId && i.ModeloECF == registroR02.Modelo && i.ModeloEcf == registroR02.ModeloEcf && i.NumeroFabricacaoEcf == registroR02.NumeroFabricacaoEcf && i.NumeroSequencialEcf == registroR02.NumeroSequencialEcf && (i.DataInclusao.Date >= registroR02.DataDoMovimento.Value.Date && i.DataInclusao.Date <= registroR02.DataDoMovimento.Value.Date))).ToListEmptyWhenNull();
                // This list holds every item of the selected coupons, including items that do not
                // match the R02. It is passed unfiltered to C410, C420 and C490.
                var itens = cuponsFiscais.Where(p => p.Itens != null).SelectMany(p => p.Itens).OfType<IItemDocumentoFiscal>().ToListEmptyWhenNull();

                // The filter repeats the identity match without the date check and only decides
                // which items get a 0200 record.
                foreach (var itemEcf in itens.Where(p => p.FilialId == registroR02.FilialId && p.EstacaoId == registroR02.EstacaoId && p.ModeloECF == registroR02.Modelo && p.ModeloEcf == registroR02.ModeloEcf && p.NumeroFabricacaoEcf == registroR02.NumeroFabricacaoEcf && p.NumeroSequencialEcf == registroR02.NumeroSequencialEcf).ToListEmptyWhenNull())
                {
                    ArquivoSpedFiscalBloco0.CriarRegistro0200Movimentacao(itemEcf, parametros, spedFiscal, null);
                }

                // The children are created in the order C410, C420, C460, C490. C460 receives the
                // coupons, while the others receive the items.
                CriarRegistroC410(itens, registroC405, parametros);
                CriarRegistroC420(itens, registroC405, registroR02, ecf, parametros);
                CriarRegistroC460(cuponsFiscais, registroC405, parametros);
                CriarRegistroC490(itens, registroC405, parametros);
            }

            registroC400.AdicionarRegistroC405(registroC405);
        }

        private static void CriarRegistroC410(IEnumerable<IItemDocumentoFiscal> listaItens, IRegistroC405 registroC405, ParametrosArquivoSpedFiscal parametros)
        {
            // Profile C produces no C410.
            if (parametros.PerfilSpedFiscal == PerfilSpedFiscal.Perfil_C)
            {
                return;
            }

            // The C410 is created on the C405 and then filled through its RegistroC410 property.
            // The sums cover all items passed in and are zero for an empty list.
            registroC405.CriarRegistroC410();
            registroC405.RegistroC410.VL_PIS = listaItens.Sum(p => p.ValorPisDocumento);
            registroC405.RegistroC410.VL_COFINS = listaItens.Sum(p => p.ValorCofinsDocumento);
        }

        private static void CriarRegistroC420(IEnumerable<IItemDocumentoFiscal> itens, IRegistroC405 registroC405, IRegistroR02 registroR02, Ecf ecf, ParametrosArquivoSpedFiscal parametros)
        {
            // Totalizer entries matching the R02's branch and station and the ECF identity are
            // grouped by partial totalizer and summed. For example, entries of 50 and 30 for the
            // same totalizer produce one C420 with 80.
            var listaTotalizadorParcial = oE2TZC780A.Where(p => p.FilialId == registroR02.FilialId && p.EstacaoId == registroR02.EstacaoId && p.Modelo == ecf.Modelo && p.ModeloEcf == ecf.ModeloEcf && p.NumeroFabricacaoEcf == ecf.NumeroFabricacaoEcf && p.NumeroSequencialEcf == ecf.NumeroSequencialEcf).ToListEmptyWhenNull().GroupBy(p => new { p.TotalizadorParcial }).Select(p => new
            {
                p.Key.TotalizadorParcial,
                ValorAcumulado = p.Sum(x => x.ValorAcumulado),
            }).ToListEmptyWhenNull();

            foreach (var itemTotalizadorParcial in listaTotalizadorParcial)
            {
                var registroC420 = registroC405.CriarRegistroC420();

                // The stored totalizer is converted by RetornarTotalizadorParcial before being
                // written.
                registroC420.COD_TOT_PAR = RetornarTotalizadorParcial(itemTotalizadorParcial.TotalizadorParcial);
                registroC420.VLR_ACUM_TOT = itemTotalizadorParcial.ValorAcumulado;

                // When the first character returned by CopiarTexto(0, 1, true) is T or S, NR_TOT
                // is set to zero. Otherwise it keeps whatever value CriarRegistroC420 gave it.
                if (registroC420.COD_TOT_PAR.CopiarTexto(0, 1, true) == "T" || registroC420.COD_TOT_PAR.CopiarTexto(0, 1, true) == "S")
                {
                    registroC420.NR_TOT = 0;
                }

                // C425 receives the unconverted totalizer value, not COD_TOT_PAR, together with
                // the same unfiltered item list.
                CriarRegistroC425(itens, itemTotalizadorParcial.TotalizadorParcial, registroC420, parametros);

                registroC405.AdicionarRegistroC420(registroC420);
            }
        }
    }
}
