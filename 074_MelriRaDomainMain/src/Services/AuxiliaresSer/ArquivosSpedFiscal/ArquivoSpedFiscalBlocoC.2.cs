/*
 * Builds the SPED Fiscal Block C document records (C100) from a list of movements, one record for
 * each fiscal document that passes the filters. For periods ending in 2022 or earlier,
 * inutilization records are written first. Each document that is kept gets its issuer, its
 * direction and its situation. Cancelled and extemporaneous documents get only header fields. All
 * others also get a participant, amounts and ICMS totals, and then a fixed series of helpers that
 * fill or create child records. Every record is collected through the shared
 * `spedFiscal.Arquivo.Versao.BlocoC.RegistroC001`, which receives each C100 only through
 * `AdicionarRegistroC100`.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        /// <summary>
        /// Writes into `spedFiscal` and returns nothing; the settings arrive untyped in `a` and are
        /// cast before use.
        /// </summary>
        private static void CriarRegistrosC100(object a, 
            IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, 
            IEnumerable<Movimentacao> movimentacoes, IEnumerable<Inutilizacao> inutilizacoes)
        {
            // If `a` is an object of another type, the cast throws `InvalidCastException` and no
            // record is produced.
            var parametros = (ParametrosArquivoSpedFiscal)a;
            // Inutilization records are created only when the period ends in 2022 or earlier, for
            // example a `DataFinal` of 2022-12-31. They are written before any C100 record.
            if (parametros.DataFinal.Date.Year < 2023)
            {
                CriarRegistrosInutilizacao(inutilizacoes, spedFiscal);
            }
            // Movements that are not `DocumentoFiscal` are dropped, as are documents that
            // `DeveEscriturarDocumentoFiscal` rejects. The filtered sequence is materialized once
            // before the loop.
            foreach (var documentoFiscal in movimentacoes.OfType<DocumentoFiscal>().Where(documento => 
                                                                                              DeveEscriturarDocumentoFiscal(documento)).ToListEmptyWhenNull()
            )
            {

                // A rejected document is skipped unless it is also denied, so denied documents go
                // on to the year check below.
                if (documentoFiscal.Situacao is Rejeitado && !documentoFiscal.Denegado)
                    continue;

                // From 2023 on, denied documents are left out entirely. With `DataFinal`
                // 2022-12-31 a denied document is kept; with 2023-01-31 it is skipped.
                if (parametros.DataFinal.Date.Year > 2022 && documentoFiscal.Denegado)
                    continue;

                // Only `NotaFiscalCompra` counts as issued by a third party; every other document
                // type, `NotaFiscalEletronicaEntrada` included, counts as issued by the company
                // itself.
                var emitente = documentoFiscal.Is<NotaFiscalCompra>()
                    ? EmitenteDoDocumentoFiscal.Terceiro
                    : EmitenteDoDocumentoFiscal.PropriaEmpresa;

                var situacao = RetornarSituacaoDocumentoFiscal(
                    documentoFiscal
                );

                // The record is only created here; it joins the block when `AdicionarRegistroC100`
                // is called at the end of the chosen branch.
                var registroC100 = spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC100();

                var emissaoPropria = emitente == EmitenteDoDocumentoFiscal.PropriaEmpresa;

                // Purchase notes and electronic entry notes are entries and everything else is an
                // exit. An electronic entry note is therefore an own-issued entry.
                registroC100.IND_OPER = documentoFiscal.Is<NotaFiscalCompra>() ||
                                       documentoFiscal.Is<NotaFiscalEletronicaEntrada>()
                    ? TipoDeOperacao.Entrada
                    : TipoDeOperacao.Saida;
                registroC100.IND_EMIT = emitente;
                registroC100.COD_MOD = documentoFiscal.Modelo.Modelo;
                registroC100.SER = documentoFiscal.Serie;
                registroC100.NUM_DOC = documentoFiscal.Numero;
                registroC100.COD_SIT = situacao;

                // The situation decides how much of the record is filled: cancelled documents get
                // header fields plus keys, extemporaneous ones get header fields only, and all
                // others get the full record.
                switch (registroC100.COD_SIT)
                {
                    // Both cancellation situations share this branch. Participant, date and
                    // amounts stay unset; only the access key and the substitutive product key are
                    // added, from the electronic document.
                    case SituacaoDoDocumentoFiscal.FiscalFoiCanceladoComNotaFiscalSubstituicao:
                    case SituacaoDoDocumentoFiscal.Cancelado:

                        documentoFiscal.ToDo<DocumentoFiscalEletronico>(documentoFiscalEletronico =>


                        {
                            registroC100.CHV_NFE = documentoFiscalEletronico.ChaveAcesso.Chave;
                            registroC100.NRO_CHAVE_NFE_REF_PROD_SUBST = documentoFiscalEletronico.ChaveNfeProdutoSubstitutivo;
                        });

                        // The record is added and `continue` moves on to the next document, so
                        // none of the child-record helpers run for cancelled documents.
                        spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC100(registroC100);
                        continue;
                    // Extemporaneous documents keep only operation, issuer, model, series, number
                    // and situation; unlike cancelled ones, no key is set.
                    case SituacaoDoDocumentoFiscal.FiscalEmitidoComExtemporaneidade:
                        spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC100(registroC100);
                        continue;
                    default:

                        // NFC-e documents get no 0150 participant record, but `COD_PART` below is
                        // still filled from their `Pessoa`.
                        if (documentoFiscal.IsNot<NotaFiscalConsumidorEletronica>())
                        {
                            ArquivoSpedFiscalBloco0.CriarRegistro0150(documentoFiscal, spedFiscal);
                        }

                        // `Pessoa` and its reference are dereferenced here for every document in
                        // this branch, NFC-e included.
                        registroC100.COD_PART = documentoFiscal.Pessoa.PessoaReferencia.ToStringOrEmpty();
                        registroC100.DT_DOC = documentoFiscal.DataHoraEmissao.Date;

                        // Electronic documents carry their access key and substitutive product
                        // key, as in the cancelled branch.
                        documentoFiscal.ToDo<DocumentoFiscalEletronico>(documentoFiscalEletronico =>
                        {
                            registroC100.CHV_NFE = documentoFiscalEletronico.ChaveAcesso.Chave;

                            registroC100.NRO_CHAVE_NFE_REF_PROD_SUBST =
                            documentoFiscalEletronico.ChaveNfeProdutoSubstitutivo;
                        });

                        // Installments are set only from purchase notes.
                        documentoFiscal.ToDo<NotaFiscalCompra>(notaFiscalCompra =>
                        {
                            registroC100.PARCELAS = notaFiscalCompra.Parcelas;
                        });

                        // The transport fields (plate, plate state code and ANTT code) come from
                        // `NotaFiscal`.
                        documentoFiscal.ToDo<NotaFiscal>(notaFiscal =>
                        {
                            registroC100.PLACA_VEICULO = notaFiscal.TransportadoraPlacaVeiculo;
                            registroC100.CODIGO_UF_VEICULO =
                            notaFiscal.TransportadoraCodigoUfPlacaVeiculo;
                            registroC100.CODIGO_ANTT_VEICULO = notaFiscal.TransportadoraAntt;
                        });

                        registroC100.VL_DOC = documentoFiscal.Total;

                        // For a third-party document when the company is not an IPI taxpayer and
                        // the modality is Original, `VL_MERC` also includes IPI and ICMS ST. For
                        // example, products 1000 + IPI 50 + ST 80 give 1130; in any other case it
                        // stays 1000.
                        if (!emissaoPropria && !parametros.ContribuinteIpi &&
                            parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.Original)
                        {
                            registroC100.VL_MERC = documentoFiscal.TotalProdutos + documentoFiscal.TotalIpi +
                                                  documentoFiscal.ValorIcmsSubstituicaoTributaria;
                        }
                        else
                        {
                            registroC100.VL_MERC = documentoFiscal.TotalProdutos;
                        }

                        // Denied item documents keep only `VL_DOC` and `VL_MERC`; every discount,
                        // freight, tax, payment and ICMS field below is skipped for them.
                        if (situacao != SituacaoDoDocumentoFiscal.ItemDeDocumentoDenegado)
                        {
                            registroC100.VL_DESC = documentoFiscal.TotalDescontos;
                            registroC100.VL_FRT = documentoFiscal.TotalFrete;
                            registroC100.VL_SEG = documentoFiscal.TotalSeguro;
                            registroC100.VL_OUT_DA = documentoFiscal.TotalOutrasDespesas;
                            // Paired with the `VL_MERC` rule above: when the company is not an IPI
                            // taxpayer, IPI is zeroed here, and for third-party Original documents
                            // it is carried inside `VL_MERC` instead.
                            registroC100.VL_IPI = parametros.ContribuinteIpi
                                ? documentoFiscal.TotalIpi
                                : decimal.Zero;
                            registroC100.VL_PIS = documentoFiscal.TotalPis;
                            registroC100.VL_COFINS = documentoFiscal.TotalCofins;
                            registroC100.VL_PIS_ST = documentoFiscal.TotalPisSubstituicaoTributaria;
                            registroC100.VL_COFINS_ST = documentoFiscal.TotalCofinsSubstituicaoTributaria;

                            // The payment form and freight modality are read through their nested
                            // properties, which must be present on every document that reaches
                            // this point.
                            registroC100.IND_PGTO = documentoFiscal.PagamentoRecebimento
                                .IndicadorFormaPagamento.FormaPagamentoEscrituracaoFiscal;

                            registroC100.VL_ABAT_NT = documentoFiscal.TotalIcmsDesonerado;

                            registroC100.IND_FRT = documentoFiscal.ModalidadeFrete.ModalidadeEscrituracaoFiscal;

                            //REGISTRO: C100

                            if (emissaoPropria || !parametros.ZerarValoresIcmsEntradas)
                            {
                                // The ICMS fields are filled for own-issued documents always, and
                                // for third-party documents only when `ZerarValoresIcmsEntradas`
                                // is off. This sub-branch handles third-party documents when
                                // `CstCsosnNaoEscriturarIcms` has entries. Only whether the list
                                // has entries decides the branch, and ICMS is then rebuilt from
                                // the items instead of the document totals.
                                if (parametros.CstCsosnNaoEscriturarIcms.Any() && !emissaoPropria)
                                {
                                    // The ICMS base is summed from product items whose ICMS
                                    // percentage is `ParaTributadoComIncidenciaCalculado` or
                                    // `ParaTributadoDiferenciada`. Items with any other ICMS kind
                                    // add nothing, so a document with only such items gets 0.
                                    registroC100.VL_BC_ICMS = documentoFiscal.Itens
                                        .Where(item => item is IItemDocumentoFiscalProduto)
                                        .OfType<IItemDocumentoFiscalProduto>().Select(item => item.PercentualTributacao.PercentualIcms)
                                        .Where(percentual => percentual is ParaTributadoComIncidenciaCalculado || percentual is ParaTributadoDiferenciada)
                                        .OfType<IPercentualTributado>()
                                        .Sum(percentual => percentual.CalculoIcms);

                                    // The same item filter is used as for the base, summing
                                    // `ValorIcms` instead of `CalculoIcms`.
                                    registroC100.VL_ICMS = documentoFiscal.Itens
                                        .Where(item => item is IItemDocumentoFiscalProduto)
                                        .OfType<IItemDocumentoFiscalProduto>().Select(item => item.PercentualTributacao.PercentualIcms)
                                        .Where(percentual => percentual is ParaTributadoComIncidenciaCalculado || percentual is ParaTributadoDiferenciada)
                                        .OfType<IPercentualTributado>()
                                        .Sum(percentual => percentual.ValorIcms);

                                    // Only the Farmacia modality gets an ST base; the others get
                                    // zero. The base is the calculated ST percentage bases of
                                    // `IItemDocumentoAuxiliarProduto` items plus the `CalculoIcms`
                                    // of their `ParaTributadoTransferido` ICMS groups. For
                                    // example, 300 + 120 gives 420.
                                    registroC100.VL_BC_ICMS_ST = parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.Farmacia
                                        ? documentoFiscal.Itens
                                            .Where(item => item is IItemDocumentoAuxiliarProduto)
                                            .OfType<IItemDocumentoAuxiliarProduto>()
                                            .Select(item => item.PercentualTributacao.PercentualIcmsSubstituicaoTributaria)
                                            .Where(percentual => percentual is ParaTributadoComIncidenciaCalculado)
                                            .OfType<IPercentualSubstituicaoTributaria>()
                                            .Sum(percentual => percentual.CalculoIcms) +
                                          documentoFiscal.Itens
                                              .Where(item => item is
                                                  IItemDocumentoAuxiliarProduto)
                                              .OfType<IItemDocumentoAuxiliarProduto>()
                                              .ToListEmptyWhenNull()
                                              .Select(item => item.PercentualTributacao.PercentualIcms)
                                              .Where(percentual => percentual is ParaTributadoTransferido)
                                              .OfType<IGrupoIcmsSn500>()
                                              .Sum(grupo => grupo.CalculoIcms)
                                        : decimal.Zero;

                                    // This mirrors the ST base above, summing
                                    // `ValorIcmsSubstituicaoTributaria` from the calculated ST
                                    // percentages and `ValorIcms` from the transferred groups.
                                    registroC100.VL_ICMS_ST = parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.Farmacia
                                        ? documentoFiscal.Itens
                                            .Where(item => item is IItemDocumentoAuxiliarProduto)
                                            .OfType<IItemDocumentoAuxiliarProduto>()
                                            .Select(item => item.PercentualTributacao.PercentualIcmsSubstituicaoTributaria)
                                            .Where(percentual => percentual is ParaTributadoComIncidenciaCalculado)
                                            .OfType<IPercentualSubstituicaoTributaria>()
                                            .Sum(percentual => percentual.ValorIcmsSubstituicaoTributaria) +
                                          documentoFiscal.Itens
                                              .Where(item =>
                                                  item is
                                                      IItemDocumentoAuxiliarProduto)
                                              .OfType<IItemDocumentoAuxiliarProduto>()
                                              .ToListEmptyWhenNull()
                                              .Select(item => item.PercentualTributacao.PercentualIcms)
                                              .Where(percentual => percentual is ParaTributadoTransferido)
                                              .OfType<IGrupoIcmsSn500>()
                                              .Sum(grupo => grupo.ValorIcms)
                                        : decimal.Zero;

                                    // This sub-branch only handles third-party documents, yet when
                                    // `EscriturarIcmsStNotaEmissaoPropria` is off it still zeroes
                                    // both ST fields, including the Farmacia sums just computed.
                                    if (!parametros.EscriturarIcmsStNotaEmissaoPropria)
                                    {
                                        registroC100.VL_BC_ICMS_ST = decimal.Zero;
                                    }

                                    if (!parametros.EscriturarIcmsStNotaEmissaoPropria)
                                    {
                                        registroC100.VL_ICMS_ST = decimal.Zero;
                                    }
                                }
                                else
                                {
                                    // In this case the document's own totals are used without
                                    // looking at the items.
                                    registroC100.VL_BC_ICMS = documentoFiscal.TotalBaseCalculoIcms;
                                    registroC100.VL_ICMS = documentoFiscal.TotalIcms;

                                    // The ST base is taken for Farmacia or for own-issued
                                    // documents; a third-party document outside Farmacia gets
                                    // zero.
                                    registroC100.VL_BC_ICMS_ST = parametros.ModalidadeSpedFiscal ==
                                                                ModalidadeSpedFiscal.Farmacia || emissaoPropria
                                        ? documentoFiscal.TotalBaseCalculoSubstituicaoTributariaRetido
                                        : decimal.Zero;

                                    // The flag is checked only for own-issued documents, so a
                                    // third-party Farmacia document keeps its retained ST base
                                    // even when the flag is off.
                                    if (emissaoPropria)
                                    {
                                        if (!parametros.EscriturarIcmsStNotaEmissaoPropria)
                                        {
                                            registroC100.VL_BC_ICMS_ST = decimal.Zero;
                                        }
                                    }

                                    // Same rule as the ST base: Farmacia or own issue takes the
                                    // retained ST value; third parties outside Farmacia get zero.
                                    registroC100.VL_ICMS_ST = parametros.ModalidadeSpedFiscal ==
                                                             ModalidadeSpedFiscal.Farmacia || emissaoPropria
                                        ? documentoFiscal.TotalSubstituicaoTributariaRetido
                                        : decimal.Zero;

                                    // As with the base, only own-issued documents have their ST
                                    // value zeroed when the flag is off.
                                    if (emissaoPropria)
                                    {
                                        if (!parametros.EscriturarIcmsStNotaEmissaoPropria)
                                        {
                                            registroC100.VL_ICMS_ST = decimal.Zero;
                                        }
                                    }

                                }
                            }
                        }

                        // Runs once all value fields are set, including for denied item documents
                        // whose values were skipped above.
                        AjustarValoresRegistroC100(documentoFiscal, registroC100, parametros);

                        // The complementary steps run only when the helper reports they apply, in
                        // this order: fill the record's complementary fields, then its
                        // complementary information, then create the complementary child records.
                        if (PossuiRegistrosComplementares(documentoFiscal, parametros))
                        {
                            PreencherRegistrosComplementares(
                                documentoFiscal,
                                registroC100,
                                parametros
                            );

                            PreencherInformacoesComplementares(
                                documentoFiscal,
                                registroC100
                            );

                            CriarRegistrosComplementares(
                                documentoFiscal,
                                registroC100,
                                parametros,
                                spedFiscal
                            );
                        }

                        // Referenced documents are filled for every document in this branch,
                        // whether or not complementary records applied.
                        PreencherRegistrosReferenciados(documentoFiscal, registroC100);

                        // The steps run in this sequence: items are created, then totals are
                        // adjusted, then analytical and observation records are created. The
                        // totals adjustment therefore sees the record as it stands after the item
                        // records are built.
                        CriarRegistrosItens(
                            documentoFiscal,
                            registroC100,
                            parametros,
                            spedFiscal
                        );

                        AjustarTotaisRegistroC100(
                            documentoFiscal,
                            registroC100,
                            parametros
                        );

                        CriarRegistrosAnaliticos(
                            documentoFiscal,
                            registroC100,
                            parametros,
                            spedFiscal
                        );

                        CriarRegistrosObservacoes(
                            documentoFiscal,
                            registroC100,
                            parametros,
                            spedFiscal
                        );

                        // The record joins the block only after all its child helpers have run.
                        // `break` leaves the switch and the loop moves on to the next document.
                        spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC100(registroC100);
                        break;
                }
            }
        }
    }
}
