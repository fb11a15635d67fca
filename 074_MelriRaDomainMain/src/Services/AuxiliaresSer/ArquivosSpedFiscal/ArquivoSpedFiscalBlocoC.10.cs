/*
 * Builds part of the SPED Fiscal Block C from domain movements: C590 ICMS summaries under a C500,
 * C800 electronic-receipt records with their C850 summaries, and C860 daily SAT ranges with their
 * C890 summaries. Each builder groups product items by a CST/CFOP/rate key, sums the values per
 * group, and attaches the records to their parent. The C800 path runs only for profile A and the
 * C860 path only for other profiles, so each run emits one of the two.
 * RetornarSituacaoDocumentoFiscal chooses the COD_SIT value, and the Totalizar methods add into
 * static running totals shared by the whole class.
 */
using System;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.File;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model;
    using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
    using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using CupomFiscalEletronico = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.CupomFiscalEletronico;

    public partial class ArquivoSpedFiscalBlocoC
    {
        /// <summary>
        /// Emits one C590 per distinct (CST, CFOP, rate) among the movement's product items, with
        /// that group's value, base, ICMS, ST and reduction sums. For example, two items with CST
        /// 0, CFOP 1102 and 18% rate produce a single C590 carrying the summed amounts.
        /// </summary>
        private static void CriarRegistroC590(Movimentacao movimentacao, IRegistroC500 registroC500)
        {
            IRegistroC590 registroC590 = null;
            try
            {
                // The CST enum is cast to int for the key, so items with the same CST value group
                // together whatever their other fields.
                foreach (var item in HelperIEnumerable.ToListEmptyWhenNull((movimentacao.Itens).OfType<IItemDocumentoFiscalProduto>().GroupBy(item => new Tuple<int, int, decimal>((int)item.Cst, item.CodigoCfop, item.Aliquota), (tuple, itens) => new { Cst = tuple.Item1, CodigoCfop = tuple.Item2, Aliquota = tuple.Item3, VlBcIcms = itens.Sum(iten => iten.BaseCalculoIcms), VlIcms = itens.Sum(iten => iten.Icms), VlRedBc = itens.Sum(iten => iten.ReducaoBaseCalculoIcms), VlIcmsSt = itens.Sum(iten => iten.IcmsSt), VlBcIcmsSt = itens.Sum(iten => iten.BaseCalculoIcmsSt), VlOpr = itens.Sum(iten => iten.ValorTotal) })))
                {
                    registroC590 = (IRegistroC590)registroC500.CriarRegistroC590();
                    registroC590.CST = item.Cst;
                    registroC590.CFOP = item.CodigoCfop;
                    registroC590.ALIQ_ICMS = item.Aliquota;
                    registroC590.VL_OPR = item.VlOpr;
                    registroC590.VL_BC_ICMS = item.VlBcIcms;
                    registroC590.VL_ICMS = item.VlIcms;

                    // CFOP 5605 is kept out of the credit total, and CFOP 1605 is kept out of the
                    // adjustment total. Every other CFOP adds its ICMS to both totals.
                    if (registroC590.CFOP != 5605)
                    {
                        TotalizarCreditos(item.VlIcms);
                    }

                    if (registroC590.CFOP != 1605)
                    {
                        TotalizarAjustesCreditos(item.VlIcms);
                    }

                    registroC590.VL_BC_ICMS_ST = item.VlBcIcmsSt;
                    registroC590.VL_ICMS_ST = item.VlIcmsSt;
                    registroC590.VL_RED_BC = item.VlRedBc;

                    registroC500.RegistroC590.Add(registroC590);
                }
            }
            catch (Exception)
            {
                // Any failure is replaced by a new exception naming the record, the document
                // number and the model; the caught exception is not attached to it. A numeric
                // number such as 123 prints as 00000123.
                throw new Exception(string.Format("Ocorreu um durante a geração do registro {0}\nNota {1:00000000}\nModelo documento {2}", registroC500.REG, registroC500.NUM_DOC, registroC500.COD_MOD));
            }
        }

        /// <summary>
        /// Builds one C800 per electronic receipt. It runs only when the profile is A and at least
        /// one CupomFiscalEletronico is present.
        /// </summary>
        private static void CriarRegistroC800(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, IEnumerable<Movimentacao> movimentacoes)
        {
            var cupomFiscalEletronicoList = HelperIEnumerable.ToListEmptyWhenNull(movimentacoes.OfType<CupomFiscalEletronico>());

            if (!(((parametros.PerfilSpedFiscal == PerfilSpedFiscal.A) && (cupomFiscalEletronicoList.Any()))))
            {
                return;
            }

            foreach (var cupomFiscalEletronico in cupomFiscalEletronicoList)
            {
                // The situation is computed before the C850 step, because CriarRegistroC850 reads
                // COD_SIT to skip cancelled receipts.
                var situacaoDocumentoFiscal = RetornarSituacaoDocumentoFiscal(cupomFiscalEletronico);

                var registroC800 = spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC800();
                registroC800.COD_MOD = cupomFiscalEletronico.Modelo.Modelo;
                registroC800.COD_SIT = situacaoDocumentoFiscal;
                registroC800.NUM_CFE = cupomFiscalEletronico.Numero;
                registroC800.DT_DOC = cupomFiscalEletronico.ObterDataEfetivacao();
                registroC800.VL_CFE = cupomFiscalEletronico.Total;
                // PIS and COFINS are each the sum of the product and service totals. VL_OUT_DA
                // below likewise combines other expenses with the surcharge total.
                registroC800.VL_PIS = cupomFiscalEletronico.TotalPisProdutos + cupomFiscalEletronico.TotalPisServicos;
                registroC800.VL_COFINS = cupomFiscalEletronico.TotalCofinsProdutos + cupomFiscalEletronico.TotalCofinsServicos;
                registroC800.CNPJ_CPF = cupomFiscalEletronico.Pessoa.CpfCnpj;
                registroC800.NR_SAT = cupomFiscalEletronico.NumeroFabricacaoSat;
                registroC800.CHV_CFE = HelperString.ExtrairChaveDfe(cupomFiscalEletronico.ChaveAcesso);
                registroC800.VL_DESC = cupomFiscalEletronico.TotalDescontos;
                registroC800.VL_MERC = cupomFiscalEletronico.TotalProdutos;
                registroC800.VL_OUT_DA = cupomFiscalEletronico.TotalOutrasDespesas + cupomFiscalEletronico.TotalAcrescimo;
                registroC800.VL_ICMS = cupomFiscalEletronico.TotalIcms;
                registroC800.VL_PIS_ST = cupomFiscalEletronico.TotalPisSubstituicaoTributaria;
                registroC800.VL_COFINS_ST = cupomFiscalEletronico.TotalCofinsSubstituicaoTributaria;

                // Children are built while the C800 is still being filled, before it is added to
                // C001.
                CriarRegistroC850(cupomFiscalEletronico, registroC800, spedFiscal);

                spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC800(registroC800);
            }
        }

        /// <summary>
        /// Summarises a receipt's product items into C850 records. Cancelled receipts get none.
        /// </summary>
        private static void CriarRegistroC850(CupomFiscalEletronico cupomFiscalEletronico, IRegistroC800 registroC800, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            if (registroC800.COD_SIT == SituacaoDoDocumentoFiscal.Cancelado)
            {
                return;
            }

            // The key uses the CFOP and CST configured on the product's branch ICMS settings and
            // the item's own rate, not a CFOP or CST stored on the item.
            foreach (var item in (cupomFiscalEletronico.Itens).OfType<IItemDocumentoFiscalProduto>().GroupBy(item => new Tuple<int, string, decimal>(item.ProdutoFilial.ProdutoFilialIcms.CodigoCfop, item.ProdutoFilial.ProdutoFilialIcms.Icms.Numero, item.Aliquota), (tuple, itens) => new { CstIcms = tuple.Item2, Cfop = tuple.Item1, Aliquota = tuple.Item3, ValorOperacao = itens.Sum(iten => iten.ValorTotal), ValorBaseCalculoIcms = itens.Sum(iten => iten.BaseCalculoIcms), ValorIcms = itens.Sum(iten => iten.Icms) }))
            {
                // Each C850 comes from a fresh C800 built by C001 and is then attached to the C800
                // passed in.
                var registroC850 = spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC800().CriarRegistroC850();
                // The CST is left-padded with zeros to three characters, so "40" becomes "040".
                registroC850.CST_ICMS = HelperString.PreencherComCaractere(item.CstIcms, Direcao.Esquerda, 3, '0');
                registroC850.CFOP = item.Cfop;
                registroC850.ALIQ_ICMS = item.Aliquota;
                registroC850.VL_OPR = item.ValorOperacao;
                registroC850.VL_BC_ICMS = item.ValorBaseCalculoIcms;
                registroC850.VL_ICMS = item.ValorIcms;
                registroC850.COD_OBS = string.Empty;

                registroC800.AdicionarRegistroC850(registroC850);
            }
        }

        /// <summary>
        /// Profile-other-than-A counterpart of CriarRegistroC800. It emits one C860 per model, SAT
        /// serial and day, with the lowest and highest receipt numbers as DOC_INI and DOC_FIM.
        /// </summary>
        public static void CriarRegistroC860(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, IEnumerable<Movimentacao> movimentacoes)
        {
            var cupomFiscalEletronicoList = HelperIEnumerable.ToListEmptyWhenNull(movimentacoes.OfType<CupomFiscalEletronico>());

            if (!(((parametros.PerfilSpedFiscal != PerfilSpedFiscal.A) && (cupomFiscalEletronicoList.Any()))))
            {
                return;
            }

            // Example: receipts 10, 12 and 15 from the same SAT on the same day give DOC_INI 10
            // and DOC_FIM 15. A receipt with no effective date is grouped under the date of
            // DateTime's default value.
            foreach (var item in (cupomFiscalEletronicoList).GroupBy(item => new Tuple<string, string, DateTime>(item.Modelo.Modelo, item.NumeroFabricacaoSat, item.DataEfetivacao.GetValueOrDefault().Date), (tuple, cupomFiscalEletronicos) => new { CodMod = tuple.Item1, NrSat = tuple.Item2, DtDoc = tuple.Item3, DocIni = cupomFiscalEletronicos.Min(item2 => item2.Numero), DocFim = cupomFiscalEletronicos.Max(item2 => item2.Numero) }).ToList())
            {
                var registroC860 = spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC860();

                // The full list is filtered again on the same three key parts to collect the
                // product items of the group's receipts. Receipts of every situation are included,
                // unlike in C850.
                var itens = cupomFiscalEletronicoList.Where(cupom => cupom.Modelo.Modelo == item.CodMod && cupom.NumeroFabricacaoSat == item.NrSat && cupom.DataEfetivacao.GetValueOrDefault().Date == item.DtDoc).SelectMany(cupom => cupom.Itens.OfType<IItemDocumentoFiscalProduto>());

                registroC860.COD_MOD = item.CodMod;
                registroC860.NR_SAT = item.NrSat;
                registroC860.DT_DOC = item.DtDoc;
                registroC860.DOC_INI = item.DocIni;
                registroC860.DOC_FIM = item.DocFim;

                CriarRegistroC890(itens, registroC860);

                spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC860(registroC860);
            }
        }

        /// <summary>
        /// Sums the given items per (CST, CFOP, rate) into C890 children of the C860. The key
        /// fields come from the product's branch ICMS settings, as in C850.
        /// </summary>
        public static void CriarRegistroC890(IEnumerable<IItemDocumentoFiscalProduto> itens, IRegistroC860 registroC860)
        {
            foreach (var item in itens.GroupBy(item => new Tuple<string, int, decimal>(item.ProdutoFilial.ProdutoFilialIcms.Icms.Numero, item.ProdutoFilial.ProdutoFilialIcms.CodigoCfop, item.Aliquota), (tuple, itensOperacao) => new { CstIcms = tuple.Item1, Cfop = tuple.Item2, Aliquota = tuple.Item3, VlOpr = itensOperacao.Sum(iten => iten.ValorTotal), VlBcIcms = itensOperacao.Sum(iten => iten.BaseCalculoIcms), VlIcms = itensOperacao.Sum(iten => iten.Icms) }))
            {
                var registroC890 = registroC860.CriarRegistroC890();
                registroC890.CST_ICMS = HelperString.PreencherComCaractere(item.CstIcms, Direcao.Esquerda, 3, '0');
                registroC890.CFOP = item.Cfop;
                registroC890.ALIQ_ICMS = item.Aliquota;
                registroC890.VL_OPR = item.VlOpr;
                registroC890.VL_BC_ICMS = item.VlBcIcms;
                registroC890.VL_ICMS = item.VlIcms;

                registroC860.AdicionarRegistroC890(registroC890);
            }
        }

        /// <summary>
        /// Checks are ordered, and the first match wins. Cancelled, unused and denied states come
        /// first, so a cancelled document with auxiliary items still returns Cancelado.
        /// </summary>
        public static SituacaoDoDocumentoFiscal RetornarSituacaoDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            if (HelperObject.Is<Cancelado>(documentoFiscal.Situacao))
            {
                return SituacaoDoDocumentoFiscal.Cancelado;
            }

            if (HelperObject.Is<Inutilizado>(documentoFiscal.Situacao))
            {
                return SituacaoDoDocumentoFiscal.Inutilizado;
            }

            if (HelperObject.Is<Denegado>(documentoFiscal.Situacao))
            {
                return SituacaoDoDocumentoFiscal.Denegado;
            }

            // A concluded purchase note with late-filing information is extemporaneous, or
            // complementary extemporaneous when its purpose is complementary.
            if (HelperObject.Is<Concluido>(documentoFiscal.Situacao))
            {
                var notaFiscalCompra = documentoFiscal as NotaFiscalCompra;
                var informacoesExtemporaneo = (notaFiscalCompra != null) ? notaFiscalCompra.InformacoesExtemporaneo : null;

                if (informacoesExtemporaneo != null)
                {
                    if (HelperObject.Is<NFeComplementar>(notaFiscalCompra.FinalidadeEmissao))
                    {
                        return SituacaoDoDocumentoFiscal.ComplementarExtemporaneo;
                    }

                    return SituacaoDoDocumentoFiscal.Extemporaneo;
                }
            }

            if (HelperObject.Is<Concluido>(documentoFiscal.Situacao))
            {
                // This direct cast requires every concluded document that reaches this point to be
                // a NotaFiscal; any other type throws InvalidCastException here.
                if (HelperObject.Is<NFeComplementar>(((NotaFiscal)documentoFiscal).FinalidadeEmissao))
                {
                    return SituacaoDoDocumentoFiscal.Complementar;
                }
            }

            // Purchase notes with the NotaFiscalAvulsa model count as special regime. So do
            // documents with any auxiliary-linked item, and notes whose nature of operation
            // references a receipt.
            if (HelperObject.Is<NotaFiscalCompra>(documentoFiscal))
            {
                if (HelperObject.Is<NotaFiscalAvulsa>(documentoFiscal.Modelo))
                {
                    return SituacaoDoDocumentoFiscal.RegimeEspecial;
                }
            }

            if (documentoFiscal.Itens.OfType<IItemDocumentoAuxiliar>().Any(item => item.DocumentoAuxiliar != null))
            {
                return SituacaoDoDocumentoFiscal.RegimeEspecial;
            }

            if (HelperObject.Is<NotaFiscal>(documentoFiscal))
            {
                if (((NotaFiscal)documentoFiscal).NaturezaOperacao.Tipo == TipoBaseNaturezaOperacao.NotaFiscalReferenteCupomFiscal)
                {
                    return SituacaoDoDocumentoFiscal.RegimeEspecial;
                }
            }

            // This is the result when none of the earlier checks match.
            return SituacaoDoDocumentoFiscal.Ok;
        }

        /// <summary>
        /// The four Totalizar methods add into static totals. Those totals persist across calls and
        /// across documents, and nothing in these methods resets them.
        /// </summary>
        public static void TotalizarDebitos(decimal valorDebito)
        {
            TotalDebito = TotalDebito + valorDebito;
        }

        public static void TotalizarAjustesDebitos(decimal valorCredito)
        {
            TotalAjustesDebito = TotalAjustesDebito + valorCredito;
        }

        public static void TotalizarCreditos(decimal valorCredito)
        {
            TotalCredito = TotalCredito + valorCredito;
        }

        public static void TotalizarAjustesCreditos(decimal valorCredito)
        {
            TotalAjustesCredito = TotalAjustesCredito + valorCredito;
        }

        /// <summary>
        /// Returns the code from its third character on when that character is "T" or "S", and
        /// otherwise returns it unchanged. For example, "01T1700" becomes "T1700". Strings shorter
        /// than three characters make Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static string RetornarTotalizadorParcial(string totalizador)
        {
            if ((new object[] { "T", "S" }.Contains((totalizador.Substring(2, 1)))))
            {
                return totalizador.Substring(2);
            }
            return totalizador;
        }
    }
}
