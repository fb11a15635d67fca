/*
 * Fills SPED Fiscal block C records from the domain's sales and documents: C460/C470 for fiscal
 * coupons, C425 item totals under a C420, C490 groupings by CST, CFOP and ICMS rate, and C500
 * (with C510 children) for other fiscal documents. Each method asks the parent record to create a
 * child, fills its fields, then attaches it with the matching Adicionar call. C460 runs only under
 * PerfilA and C420 only under PerfilB. C490 passes each computed ICMS amount to TotalizarDebitos.
 * C500 first registers the document's participant through the block 0 class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        /// <summary>
        /// Emits one C460 per coupon under the given C405, with C470 children for the coupon's
        /// items.
        /// </summary>
        private static void GerarRegistroC460(IEnumerable<Aggregates.MovimentacoesAgg.Saidas.CupomFiscal> cuponsFiscais, IRegistroC405 registroC405,ParametrosArquivoSpedFiscal parametros)
        {
            // Any profile other than PerfilA leaves the C405 without C460 records.
            if (parametros.PerfilSpedFiscal != PerfilSpedFiscal.PerfilA) return;

            foreach (var cupomFiscal in cuponsFiscais)
            {
                var registroC460 = registroC405.CriarRegistroC460();
                registroC460.COD_MOD = cupomFiscal.Modelo.Modelo;
                registroC460.NUM_DOC = cupomFiscal.Coo;

                // A cancelled coupon is attached with only model, number and status set, and gets
                // no date, totals, buyer or items.
                if (cupomFiscal.Situacao.Is<Cancelado>())
                {
                    registroC460.COD_SIT = SituacaoDoDocumentoFiscal.Cancelado;
                    registroC405.AdicionarRegistroC460(registroC460);
                    continue;
                }

                registroC460.COD_SIT = SituacaoDoDocumentoFiscal.Regular;
                registroC460.DT_DOC = cupomFiscal.ObterDataEfetivacao();
                registroC460.VL_DOC = cupomFiscal.Total;
                registroC460.VL_PIS = cupomFiscal.TotalPis;
                registroC460.VL_COFINS = cupomFiscal.TotalCofins;
               
                registroC460.NOM_ADQ = cupomFiscal.Pessoa.Nome;

                cupomFiscal.Pessoa.ToDo<FisicaHistorico>(fisica =>
                {
                    registroC460.NOM_ADQ = fisica.Nome;
                    registroC460.CPF_CNPJ = fisica.Cpf;
                });

                cupomFiscal.Pessoa.ToDo<JuridicaHistorico>(juridica =>
                {
                    registroC460.NOM_ADQ = juridica.RazaoSocial;
                    registroC460.CPF_CNPJ = juridica.Cnpj;
                });

                // The cancelled case has already continued out of the loop, so this branch is
                // always taken here.
                if (!cupomFiscal.Situacao.Is<Cancelado>())
                {
                    // Only items that are IItemDocumentoFiscal and not cancelled become C470
                    // records, which is why QTD_CANC is always zero.
                    foreach (var item in cupomFiscal.Itens.OfType<IItemDocumentoFiscal>()
                            .Where(item => !item.Cancelado))
                    {
                        var registroC470 = registroC460.CriarRegistroC470();
                        registroC470.COD_ITEM = item.ProdutoServico.CodigoInterno.ToStringOrEmpty();
                        registroC470.QTD = item.Quantidade;
                        registroC470.QTD_CANC = decimal.Zero;
                        registroC470.UNID = item.ProdutoServico.UnidadeMedida.Sigla;
                        registroC470.VL_ITEM = item.Total;

                        item.ToDo<ItemDocumentoFiscalSaidaProdutoCupomFiscal>(i =>
                        {
                            // Product items carry the ICMS CST as a code that is converted to
                            // UInt16, while service items assign their CST code directly.
                            registroC470.CST_ICMS = Convert.ToUInt16(i.IcmsProduto.Cst.Codigo);
                        });

                        item.ToDo<IItemDocumentoFiscalServico>(i =>
                        {
                            registroC470.CST_ICMS = i.IcmsServico.Cst.Codigo;
                        });

                        // Items whose PIS or COFINS object does not implement IValor report zero
                        // instead of failing.
                        registroC470.VL_PIS = (item.PIS as IValor)?.Valor ?? decimal.Zero;
                        registroC470.VL_COFINS = (item.COFINS as IValor)?.Valor ?? decimal.Zero;
                        registroC470.CFOP = item.OperacaoFiscal.Cfop.Codigo;

                        registroC460.AdicionarRegistroC470(registroC470);
                    }
                }
                registroC405.AdicionarRegistroC460(registroC460);
            }
        }

        /// <summary>
        /// Under PerfilB, groups the items matching one totalizer code into C425 records attached
        /// to the given C420.
        /// </summary>
        private static void GerarRegistroC420(IEnumerable<IItemDocumentoFiscal> itens, string codigoTotalizador, IRegistroC420 registroC420, ParametrosArquivoSpedFiscal parametros)
        {
            if (parametros.PerfilSpedFiscal != PerfilSpedFiscal.PerfilB) return;

            // A seven-character totalizer code is reduced to a single character taken with
            // CopiarTexto(2, 1); any other length is used whole.
            var totalizadorPaf = codigoTotalizador.Length == 7
                        ? codigoTotalizador.CopiarTexto(2, 1)
                        : codigoTotalizador;

            var aliquota = decimal.Zero;
            // Only for the N or F PAF sigla is a rate parsed from COD_TOT_PAR; for every other
            // code the rate stays zero.
            if (totalizadorPaf.Equals(Tributacao.N.RetornarDescricaoPeloValor<SiglaPafAttribute>()) ||
                totalizadorPaf.Equals(Tributacao.F.RetornarDescricaoPeloValor<SiglaPafAttribute>()))
            {
                // The text after COD_TOT_PAR's first character is read as a rate only when it is
                // exactly four digits: for example "1800" becomes "18,00" before ToDecimal
                // converts it. Any other length leaves the rate at zero.
                var aliquotaText = registroC420.COD_TOT_PAR.CopiarTexto(1, registroC420.COD_TOT_PAR.Length - 1);
                if (aliquotaText.Length == 4)
                {
                    aliquotaText = aliquotaText.Insert(2, ",");
                    aliquota = aliquotaText.ToDecimal(2, 0);
                }
            }

            var itensFiltrados = new List<IItemDocumentoFiscal>();

            if (totalizadorPaf.Equals(Tributacao.I.RetornarDescricaoPeloValor<SiglaPafAttribute>()))
            {
                itensFiltrados = itens.Where(item => item.Cancelado).ToList();
            }
            else
            {
                itensFiltrados = itens
                        .Where(item => !item.Cancelado)
                        .Where(item => item.AliquotaIss.Equals(aliquota)).ToList();
            }

            // Items are grouped by internal product code, so two sales of the same product under
            // one totalizer yield a single C425.
            var itensAgrupados = itensFiltrados
                                .GroupBy(item => item.ProdutoServico.CodigoInterno)
                                .ToListEmptyWhenNull();

            foreach (var itemAgrupado in itensAgrupados)
            {
                // The first item of the group supplies the code and unit; quantity, value, PIS and
                // COFINS are summed over the whole group.
                var itemPrincipal = itemAgrupado.FirstOrDefault();

                var registroC425 = registroC420.CriarRegistroC425();
                registroC425.COD_ITEM = itemPrincipal.ProdutoServico.CodigoInterno;
                registroC425.QTD = itemAgrupado.Sum(item => item.Quantidade);
                registroC425.UNID = itemPrincipal.ProdutoServico.UnidadeMedida.Sigla;
                registroC425.VL_ITEM = itemAgrupado.Sum(item => item.Total);
                registroC425.VL_PIS = itemAgrupado.Sum(item => item.PIS.ObterValorPis());
                registroC425.VL_COFINS = itemAgrupado.Sum(item => item.COFINS.ObterValorCofins());

                registroC420.AdicionarRegistroC425(registroC425);
            }
        }

        /// <summary>
        /// Builds the C490 analytic records for a C405 by grouping items on CST, CFOP and ICMS
        /// rate.
        /// </summary>
        private static void GerarRegistroC490(IEnumerable<IItemDocumentoFiscal> itens, IRegistroC405 registroC405, ParametrosArquivoSpedFiscal parametros)
        {
            // Requires parametros.Empresa to be an Emitente, since the as cast yields null
            // otherwise and reading RegimeTributario then throws; the regime is needed to resolve
            // each item's CST.
            var regimeTributarioEmitente = ((parametros.Empresa as Emitente)).RegimeTributario;

            // Items rejected by Valida.Item.IcmsValido are left out of every group.
            var itensAgrupadosCstCfopPreenchidos = itens
                .Where(Valida.Item.IcmsValido)
                .GroupBy(item => new Tuple<int, int, decimal>(item.CodigoSituacaoTributaria(regimeTributarioEmitente),
                                                              item.OperacaoFiscal.Cfop.Codigo,
                                                              item.AliquotaIcms))
                .Select(group => new
                {
                    cst = group.Key.Item1,
                    codigoCfop = group.Key.Item2,
                    aliquota = group.Key.Item3,
                    valorOperacao = group.Sum(item => item.Total + item.IpiDestacadoCalculoIcms),
                    valorBcIcms = group.Sum(item => item.BaseCalculoIcms)
                })
                .ToList();

            foreach (var itemAgrupado in itensAgrupadosCstCfopPreenchidos)
            {
                var registroC490 = registroC405.CriarRegistroC490();
                registroC490.CST_ICMS = itemAgrupado.cst;
                registroC490.CFOP = itemAgrupado.codigoCfop;
                registroC490.ALIQ_ICMS = itemAgrupado.aliquota;
                registroC490.VL_OPR = itemAgrupado.valorOperacao;
                registroC490.VL_BC_ICMS = itemAgrupado.valorBcIcms;
                // ICMS is recomputed from the summed base rather than summed per item: a base of
                // 1000.00 at rate 18 gives 1000.00 × 0.18 = 180.00, then TruncarValor(2) is
                // applied.
                registroC490.VL_ICMS = (itemAgrupado.valorBcIcms * (itemAgrupado.aliquota / 100)).TruncarValor(2);
                // Every C490's ICMS is passed to TotalizarDebitos before the record is attached.
                TotalizarDebitos(registroC490.VL_ICMS);

                registroC405.AdicionarRegistroC490(registroC490);
            }
        }

        /// <summary>
        /// Writes one C500 per DocumentoFiscal movement whose ModeloException is false, straight
        /// under the file's C001.
        /// </summary>
        private static void GerarRegistroC500(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, IEnumerable<Movimentacao> movimentacoes)
        {
            foreach (var documentoFiscal in movimentacoes.OfType<DocumentoFiscal>().Where(item => !item.ModeloException).ToListEmptyWhenNull())
            {
                // The participant record is requested for each document before its status is
                // checked, so cancelled, denied and voided documents also reach CriarRegistro0150.
                ArquivoSpedFiscalBloco0.CriarRegistro0150(documentoFiscal, spedFiscal);

                var registroC500 = spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC500();
                // Purchase notes count as third-party inputs; every other document counts as an
                // own-issued output.
                registroC500.IND_OPER = documentoFiscal.Is<NotaFiscalCompra>() ?
                    TipoDeOperacao.Entrada :
                    TipoDeOperacao.Saida;

                registroC500.IND_EMIT = documentoFiscal.Is<NotaFiscalCompra>() ?
                    EmitenteDoDocumentoFiscal.Terceiro :
                    EmitenteDoDocumentoFiscal.Proprio;

                registroC500.COD_MOD = documentoFiscal.Modelo.Modelo;

                registroC500.SER = documentoFiscal.Serie;
                registroC500.NUM_DOC = documentoFiscal.Numero;
                registroC500.DT_DOC = documentoFiscal.DataHoraEmissao.Date;


                // Cancelled, denied and voided documents fill only the header fields; since only
                // the regular branch attaches the record, these produce no C500 line.
                if (documentoFiscal.Situacao.Is<Cancelado>() || documentoFiscal.Situacao.Is<Denegado>())
                {
                    registroC500.COD_SIT = documentoFiscal.Situacao.Is<Cancelado>() ?
                                               SituacaoDoDocumentoFiscal.Cancelado :
                                               SituacaoDoDocumentoFiscal.Denegado;
                }
                else if (documentoFiscal.Situacao.Is<Inutilizado>())
                {
                    registroC500.COD_SIT = SituacaoDoDocumentoFiscal.Inutilizado;
                }
                else
                {
                    registroC500.COD_SIT = SituacaoDoDocumentoFiscal.Regular;

                    registroC500.COD_PART = documentoFiscal.Pessoa.PessoaReferencia.ToStringOrEmpty();

                    documentoFiscal.ToDo<NotaFiscalCompra>(compra =>
                    {
                        // For purchase notes the consumer identifier is copied when present and
                        // left null otherwise.
                        registroC500.COD_CONS = compra.IdentificadorConsumidor.HasValue ?
                            compra.IdentificadorConsumidor.Value :
                            (int?)null;
                    });

                    // For models "06" and "28" COD_CONS is set to 1, replacing any value taken
                    // from the purchase note.
                    if (registroC500.COD_MOD == "06" || registroC500.COD_MOD == "28")
                    {
                        registroC500.COD_CONS = 1;
                    }

                    // Requires the document to be a NotaFiscal; otherwise the as cast yields null
                    // and reading the date throws.
                    registroC500.DT_E_S = (documentoFiscal as NotaFiscal).DataHoraEntradaSaida;
                    registroC500.VL_DOC = documentoFiscal.Total;
                    registroC500.VL_DESC = documentoFiscal.TotalDescontos;
                    registroC500.VL_FORN = documentoFiscal.Total;
                    // The non-taxed value is whatever part of the total lies outside the ICMS
                    // base: a total of 500.00 with a base of 300.00 gives 200.00.
                    registroC500.VL_SERV_NT = documentoFiscal.Total - documentoFiscal.TotalBaseCalculoIcms;
                    registroC500.VL_TERC = decimal.Zero;
                    registroC500.VL_DA = documentoFiscal.TotalOutrasDespesas;
                    registroC500.VL_BC_ICMS = documentoFiscal.TotalBaseCalculoIcms;
                    registroC500.VL_ICMS = documentoFiscal.TotalIcms;
                    registroC500.VL_BC_ICMS_ST = documentoFiscal.TotalBaseCalculoSubstituicaoTributaria;
                    registroC500.VL_ICMS_ST = documentoFiscal.TotalSubstituicaoTributaria;

                    documentoFiscal.ToDo<DocumentoFiscalEletronico>(documento =>
                    {
                        registroC500.VL_PIS = documento.TotalPisProdutos + documento.TotalPisServicos;
                        registroC500.VL_COFINS = documento.TotalCofinsProdutos + documento.TotalCofinsServicos;
                    });

                    // These assignments run for every regular document after the
                    // DocumentoFiscalEletronico block, so the values kept are the DocumentoFiscal
                    // totals.
                    registroC500.VL_PIS = documentoFiscal.TotalPisProdutos + documentoFiscal.TotalPisServicos;
                    registroC500.VL_COFINS = documentoFiscal.TotalCofinsProdutos + documentoFiscal.TotalCofinsServicos;

                    // The access key, complementary-information code and destination IE indicator
                    // are filled only for electronic energy invoices.
                    if (documentoFiscal.Modelo.Is<NotaFiscalEnergiaEletricaEletronica>())
                    {
                        registroC500.CHV_DOCe = documentoFiscal.ObterChaveAcesso();

                        documentoFiscal.ToDo<NotaFiscalCompra>(nota =>
                        {
                            registroC500.COD_INF = nota.InformacaoComplementarInteresseFisco;
                        });

                        // For third-party documents the indicator comes from the company, for own
                        // documents from the person; a null on either side gives an empty string.
                        registroC500.IND_DEST = registroC500.IND_EMIT != EmitenteDoDocumentoFiscal.Proprio
                                                     ? documentoFiscal.Empresa?.IndicadorIeDestinatario.Codigo.ToString() ?? string.Empty
                                                     : documentoFiscal.Pessoa?.IndicadorIeDestinatario.Codigo.ToString() ?? string.Empty;

                    }

                    // The account code is taken from the first item's product entry account; a
                    // document without items gets an empty string.
                    registroC500.COD_CTA = documentoFiscal.Itens.Any()
                                                ? documentoFiscal.Itens.FirstOrDefault().ProdutoServico.CodigoContabilEntrada
                                                : string.Empty;

                    // The C510 children are generated before the C500 is added to C001.
                    GerarRegistroC510(documentoFiscal, registroC500);

                    spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC500(registroC500);
                }
            }
        }

    }
}
