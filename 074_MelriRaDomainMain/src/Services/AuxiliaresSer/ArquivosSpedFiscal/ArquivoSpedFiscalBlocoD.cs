/*
 * Builds block D of a SPED Fiscal file from movements, transport documents, voided number ranges
 * and products handed in through Init. CriarBlocoD always opens D001; when the parameters ask for
 * block D it fills the block in a fixed order (own CTes, voided ranges, third-party transport
 * documents, models "21"/"22" as D500, model "62" as D700), and it always closes with D990.
 * Participant (0150), information (0450) and observation (0460) codes come from
 * ArquivoSpedFiscalBloco0. ICMS values of the D590 and D730 groups feed ArquivoSpedFiscalBlocoC's
 * debit and credit totals. The product list is static and so is shared by every instance until
 * LimparProdutos clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    /// <summary>
    /// Holds the inputs for one block D build; create it through Init so the collections are filled
    /// before CriarBlocoD runs.
    /// </summary>
    public class ArquivoSpedFiscalBlocoD
    {
        /// <summary>
        /// Only DocumentoFiscal entries of models "21", "22" and "62" are read from this
        /// collection, for D500 and D700.
        /// </summary>
        private readonly IEnumerable<Movimentacao> _movimentacoes;
        /// <summary>
        /// Third-party transport documents that become D100 records in CriarRegistroCtectrc.
        /// </summary>
        private readonly IEnumerable<MovimentacaoCtrc> _movimentacoesCtrc;
        /// <summary>
        /// Own CTes that become D100 records in CriarRegistroCtes.
        /// </summary>
        private readonly IEnumerable<ConhecimentoTransporteEletronico> _ctes;
        /// <summary>
        /// Each entry is a number range that expands into one D100 per number.
        /// </summary>
        private readonly IEnumerable<Inutilizacao> _inutilizacoes;
        /// <summary>
        /// Static, so the last Init call sets it for every instance; D500 reads it when the first
        /// item carries no accounting code of its own.
        /// </summary>
        private static IEnumerable<ProdutoServicoEmpresa> _produtos;

        /// <summary>
        /// Leaves every collection unset, and CriarBlocoD only reads them when block D is bookkept,
        /// so instances built this way suit only the path that skips straight to D990.
        /// </summary>
        public ArquivoSpedFiscalBlocoD()
        {
        }

        private ArquivoSpedFiscalBlocoD(IEnumerable<Movimentacao> movimentacoes, IEnumerable<MovimentacaoCtrc> movimentacoesCtrc, IEnumerable<ConhecimentoTransporteEletronico> ctes, IEnumerable<Inutilizacao> inutilizacoes, IEnumerable<ProdutoServicoEmpresa> produtos)
        {
            _movimentacoes = movimentacoes;
            _movimentacoesCtrc = movimentacoesCtrc;
            _ctes = ctes;
            _inutilizacoes = inutilizacoes;
            _produtos = produtos;
        }

        /// <summary>
        /// Drops the shared product list so it does not stay referenced after a file has been
        /// generated.
        /// </summary>
        internal static void LimparProdutos()
        {
            _produtos = null;
        }

        /// <summary>
        /// Creates an instance over the given collections and replaces the static product list as a
        /// side effect.
        /// </summary>
        public static ArquivoSpedFiscalBlocoD Init(IEnumerable<Movimentacao> movimentacoes, IEnumerable<MovimentacaoCtrc> movimentacoesCtrc,IEnumerable<ConhecimentoTransporteEletronico> ctes,IEnumerable<Inutilizacao> inutilizacoes, IEnumerable<ProdutoServicoEmpresa> produtos)
        {
            return new ArquivoSpedFiscalBlocoD(movimentacoes,movimentacoesCtrc,ctes,inutilizacoes,produtos);
        }

        /// <summary>
        /// The D001 opening record is created whatever the parameters say. D990 is created either
        /// directly or at the end of CriarRegistrosD, so both paths close the block with D990 after
        /// everything else in it. Returns this so calls can be chained.
        /// </summary>
        public virtual ArquivoSpedFiscalBlocoD CriarBlocoD(ParametrosArquivoSpedFiscal parametros,
            IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            spedFiscal.Arquivo.Versao.BlocoD.CriarRegistroD001();

            if (!parametros.EscriturarBlocoD)
            {
                spedFiscal.Arquivo.Versao.BlocoD.CriarRegistroD990();
            }
            else
            {
                CriarRegistrosD(parametros,spedFiscal);
            }

            return this;
        }

        /// <summary>
        /// The call order fixes the order in which D100, D500 and D700 records are added under
        /// D001. D990 comes last so that every D record already exists when the block is closed.
        /// </summary>
        private void CriarRegistrosD(ParametrosArquivoSpedFiscal a, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            CriarRegistroCtes(a, spedFiscal);

            CriarRegistroInutilizados(spedFiscal);

            CriarRegistroCtectrc(spedFiscal);

            CriarRegistroNotaFiscalServicoTelecomunicacoes(spedFiscal);

            CriarRegistroNotaTransporteEnergiaEletrica(spedFiscal);

            spedFiscal.Arquivo.Versao.BlocoD.CriarRegistroD990();
        }

        /// <summary>
        /// Emits a D500 per DocumentoFiscal of model "21" or "22", always as an entry issued by
        /// third parties.
        /// </summary>
        private void CriarRegistroNotaFiscalServicoTelecomunicacoes(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            foreach (var a in _movimentacoes
                .OfType<DocumentoFiscal>()
                .Where(a => a.Modelo.Modelo.In("21","22")))
            {
                // The participant record is requested before the status is checked, so cancelled,
                // denied and voided documents also reach 0150.
                ArquivoSpedFiscalBloco0.CriarRegistro0150(a, spedFiscal);

                var registroD500 = spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.CriarRegistroD500();

                registroD500.IND_OPER = TipoDeOperacao.Entrada;
                registroD500.IND_EMIT = EmitenteDoDocumentoFiscal.Terceiros;
                registroD500.COD_MOD = a.Modelo.Modelo;
                registroD500.SER = a.Serie;
                registroD500.NUM_DOC = a.Numero;
                registroD500.DT_DOC = a.DataHoraEmissao;

                // A cancelled check comes first, so any document that is not cancelled but got
                // into this branch is denied.
                if (a.Situacao.Is<Cancelado>() || a.Situacao.Is<Denegado>())
                {
                    registroD500.COD_SIT = a.Situacao.Is<Cancelado>()
                        ? SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeCancelado
                        : SituacaoDoDocumentoFiscal.DocumentoDenegado;
                }
                else if (a.Situacao.Is<Inutilizado>())
                {
                    registroD500.COD_SIT = SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeNumeracaoInutilizada;
                }
                else
                {

                    //Dados da Nota
                    registroD500.COD_SIT = SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeRegular;
                    // Only documents in this regular branch reach AdicionarRegistroD500; for the
                    // other statuses the record receives its status code and is never added to
                    // D001.
                    registroD500.SUB = string.Empty;

                    // The entry date is filled only when the document is a NotaFiscalCompra;
                    // otherwise DT_A_P keeps its default.
                    a.ToDo<NotaFiscalCompra>(compra => registroD500.DT_A_P = compra.DataHoraEntradaSaida);

                    registroD500.COD_PART = a.Pessoa.PessoaReferencia.ToStringOrEmpty();

                    // Reads the accounting code from the first item's product. If that code is
                    // empty, the code falls back to the shared product list and matches the
                    // product by the item's company product reference.
                    if (!a.Itens.FirstOrDefault().ProdutoServico.CodigoContabilEntrada.IsNullOrEmpty())
                    {
                        registroD500.COD_CTA = a.Itens.FirstOrDefault().ProdutoServico.CodigoContabilEntrada;
                    }
                    else
                    {
                        var produto = _produtos.FirstOrDefault(p => p.Id.Equals(a.Itens.FirstOrDefault().ProdutoServicoEmpresaReferencia));

                        if (produto.IsNotNull())
                        {
                            // Only a ProdutoEmpresa supplies a code; any other matched type yields
                            // an empty string. When nothing matches, COD_CTA keeps its default.
                            registroD500.COD_CTA = produto.To<ProdutoEmpresa>()?.Produto?.CodigoContabilEntrada ?? string.Empty;
                        }
                    }

                    registroD500.VL_DOC = a.Total;
                    registroD500.VL_DESC = a.TotalDescontos;
                    registroD500.VL_SERV = a.Total;
                    // Untaxed value is the total minus the ICMS base, e.g. total 100 with a base
                    // of 60 gives 40.
                    registroD500.VL_SERV_NT = a.Total - a.TotalBaseCalculoIcms;
                    registroD500.VL_TERC = 0;
                    registroD500.VL_DA = a.TotalOutrasDespesas;
                    registroD500.VL_BC_ICMS = a.TotalBaseCalculoIcms;
                    registroD500.VL_ICMS = a.TotalIcms;
                    registroD500.VL_PIS = a.TotalPis;
                    registroD500.VL_COFINS = a.TotalCofins;

                    // Only electronic documents get an information code, taken from the 0450
                    // record built from their observation text.
                    a.ToDo<DocumentoFiscalEletronico>(dfe => registroD500.COD_INF = ArquivoSpedFiscalBloco0.CriarRegistro0450(dfe.ObservacaoInteresseFisco, spedFiscal));

                    registroD500.TP_ASSINANTE = TipoDeAssinante.ComercialIndustrial;

                    // The D590 children must be added before the parent is added to D001.
                    MontaRegistrosD590(a, registroD500);

                    spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD500(registroD500);

                }
            }


        }

        /// <summary>
        /// Groups the document's product items by CST, CFOP and ICMS rate and emits one D730 per
        /// group under the given D700. Items whose tax percentage is not IPercentualTributado count
        /// as rate zero and add zero to the base and ICMS sums.
        /// </summary>
        private void MontaRegistrosD730(Movimentacao a, IRegistroD700 b)
        {
            // Example: two items with equal CST, CFOP and a rate of 18, totalling 100 and 50, fall
            // into one group with VL_OPR 150.
            var agp = a.Itens
                .OfType<IItemDocumentoFiscalProduto>()
                .GroupBy(i => new Tuple<int, int, decimal>(
                    TributacaoArquivoFiscal.CodigoCstIcms(i.Percentual), i.OperacaoFiscal.Cfop.Codigo,
                    (i.Percentual as IPercentualTributado)?.PercentualIcms ?? decimal.Zero),
                    (key, group) => new
                    {
                        Cst = key.Item1,
                        CodigoCfop = key.Item2,
                        Aliquota = key.Item3,
                        VlOpr = group.Sum(c => c.Total),
                        VlBcIcms = group.Sum(c =>
                        {
                            var item = c.Percentual as IPercentualTributado;

                            return item != null
                                ? item.ValorBaseCalculo
                                : decimal.Zero;
                        }),
                        VlIcms = group.Sum(c =>
                        {
                            var item = c.Percentual as IPercentualTributado;

                            return item != null
                                ? item.Valor
                                : decimal.Zero;
                        }),
                        VlRedBc = group.Sum(c =>
                        {
                            var item = c.Percentual as IPercentualTributado;

                            return item != null
                                ? item.ValorBaseCalculo
                                : decimal.Zero;
                        })
                    });


            foreach (var c in agp)
            {
                var registro = b.CriarRegistroD730();
                registro.CST_ICMS = c.Cst;
                registro.CFOP = c.CodigoCfop;
                registro.ALIQ_ICMS = c.Aliquota;
                registro.VL_OPR = c.VlOpr;
                registro.VL_BC_ICMS = c.VlBcIcms;
                registro.VL_ICMS = c.VlIcms;

                // Every group's ICMS goes to BlocoC's debit total unless the CFOP is 5605, and to
                // its credit total unless the CFOP is 1605, so a group whose CFOP is neither value
                // adds to both totals.
                if (registro.CFOP != 5605)
                    ArquivoSpedFiscalBlocoC.TotalizarDebitos(c.VlIcms);

                if (registro.CFOP != 1605)
                    ArquivoSpedFiscalBlocoC.TotalizarCreditos(c.VlIcms);

                registro.VL_RED_BC = c.VlRedBc;
                b.AdicionarRegistroD730(registro);
            }
        }

        /// <summary>
        /// Emits a D700 per DocumentoFiscal of model "62", following the same status branching as
        /// the D500 path.
        /// </summary>
        private void CriarRegistroNotaTransporteEnergiaEletrica(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            foreach (var a in _movimentacoes
                .OfType<DocumentoFiscal>()
                .Where(a => a.Modelo.Modelo.In("62")))
            {
                ArquivoSpedFiscalBloco0.CriarRegistro0150(a, spedFiscal);

                var registroD700 = spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.CriarRegistroD700();

                registroD700.IND_OPER = TipoDeOperacao.Entrada;
                registroD700.IND_EMIT = EmitenteDoDocumentoFiscal.Terceiros;
                registroD700.COD_PART = a.Pessoa.PessoaReferencia.ToStringOrEmpty();
                registroD700.COD_MOD = a.Modelo.Modelo;

                // Cancelled, denied and voided documents get only the operation, issuer,
                // participant, model and status fields, and are not added to D001.
                if (a.Situacao.Is<Cancelado>() || a.Situacao.Is<Denegado>())
                {
                    registroD700.COD_SIT = a.Situacao.Is<Cancelado>()
                         ? SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeCancelado
                         : SituacaoDoDocumentoFiscal.DocumentoDenegado;
                }
                else if (a.Situacao.Is<Inutilizado>())
                {
                    registroD700.COD_SIT = SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeNumeracaoInutilizada;
                }
                else
                {
                    //Dados da Nota
                    registroD700.COD_SIT = SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeRegular;
                    registroD700.SER = a.Serie;
                    registroD700.NUM_DOC = a.Numero;
                    registroD700.DT_DOC = a.DataHoraEmissao;

                    a.ToDo<NotaFiscalCompra>(compra => registroD700.DT_E_S = compra.DataHoraEntradaSaida);

                    registroD700.VL_DOC = a.Total;
                    registroD700.VL_DESC = a.TotalDescontos;
                    registroD700.VL_SERV = a.Total;
                    // Untaxed value is the total minus the ICMS base, as in D500.
                    registroD700.VL_SERV_NT = a.Total - a.TotalBaseCalculoIcms;
                    registroD700.VL_TERC = 0;
                    registroD700.VL_DA = a.TotalOutrasDespesas;
                    registroD700.VL_BC_ICMS = a.TotalBaseCalculoIcms;
                    registroD700.VL_ICMS = a.TotalIcms;

                    a.ToDo<DocumentoFiscalEletronico>(dfe => registroD700.COD_INF = ArquivoSpedFiscalBloco0.CriarRegistro0450(dfe.ObservacaoInteresseFisco, spedFiscal));

                    registroD700.VL_PIS = a.TotalPis;
                    registroD700.VL_COFINS = a.TotalCofins;
                    // FIN_DOCe and TIP_FAT are always written as "1", whatever the document holds.
                    registroD700.CHV_DOCe = a.ObterChaveAcesso();
                    registroD700.FIN_DOCe = "1";
                    registroD700.TIP_FAT = "1";

                    // The D730 children are built before the record is added, and their ICMS
                    // values feed BlocoC's totals here.
                    MontaRegistrosD730(a, registroD700);

                    spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD700(registroD700);

                }
            }

        }

        /// <summary>
        /// Same grouping and BlocoC totalling as MontaRegistrosD730, writing D590 children under a
        /// D500.
        /// </summary>
        private void MontaRegistrosD590(Movimentacao a, IRegistroD500 b)
        {
            // The key is CST, CFOP and ICMS rate. Items without IPercentualTributado share rate
            // zero and contribute zero base and ICMS, but their Total still counts in VL_OPR.
            var agp = a.Itens
                .OfType<IItemDocumentoFiscalProduto>()
                .GroupBy(i => new Tuple<int, int, decimal>(
                    TributacaoArquivoFiscal.CodigoCstIcms(i.Percentual), i.OperacaoFiscal.Cfop.Codigo, ((i.Percentual as IPercentualTributado)?.PercentualIcms ?? decimal.Zero)),
                    (key, group) => new
                    {
                        Cst = key.Item1,
                        CodigoCfop = key.Item2,
                        Aliquota = key.Item3,
                        VlOpr = group.Sum(c => c.Total),
                        VlBcIcms = group.Sum(c =>
                        {
                            var item = c.Percentual as IPercentualTributado;
                            return item != null
                                ? item.ValorBaseCalculo
                                : decimal.Zero;
                        }),
                        VlIcms = group.Sum(c =>
                        {
                            var item = c.Percentual as IPercentualTributado;
                            return item != null
                                ? item.Valor
                                : decimal.Zero;
                        }),
                        VlRedBc = group.Sum(c =>
                        {
                            var item = c.Percentual as IPercentualTributado;
                            return item != null
                                ? item.ValorBaseCalculo
                                : decimal.Zero;
                        })
                    });

            foreach (var c in agp)
            {
                var registro = b.CriarRegistroD590();
                registro.CST_ICMS = c.Cst;
                registro.CFOP = c.CodigoCfop;
                registro.ALIQ_ICMS = c.Aliquota;
                registro.VL_OPR = c.VlOpr;
                registro.VL_BC_ICMS = c.VlBcIcms;
                registro.VL_ICMS = c.VlIcms;

                // ICMS goes to BlocoC's debit total unless the CFOP is 5605, and to its credit
                // total unless the CFOP is 1605.
                if (registro.CFOP != 5605)
                    ArquivoSpedFiscalBlocoC.TotalizarDebitos(c.VlIcms);

                if (registro.CFOP != 1605)
                    ArquivoSpedFiscalBlocoC.TotalizarCreditos(c.VlIcms);

                registro.VL_RED_BC = c.VlRedBc;
                b.AdicionarRegistroD590(registro);
            }
        }

        /// <summary>
        /// The type is tested before the status code, so a complementary CTe is always reported as
        /// complementary, whatever its status.
        /// </summary>
        private static SituacaoDoDocumentoFiscal ObterSituacao(ConhecimentoTransporteEletronico a)
        {
            if (a.Tipo == TipoCte.Complementar)
                return SituacaoDoDocumentoFiscal.DocumentoFiscalEletronicoComplementar;

            switch (a.Situacao.Codigo)
            {
                case 2:
                    return SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeRegular;
                case 4:
                    return SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeCancelado;
                case 7:
                    return SituacaoDoDocumentoFiscal.DocumentoDenegado;
                case 12:
                    return SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeNumeracaoInutilizada;
                // Any other status code throws. Nothing in this class catches the exception, so
                // one such CTe stops the whole block D build.
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps each CTRC status to a document status code one to one; an unlisted value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static SituacaoDoDocumentoFiscal ObterSituacao(MovimentacaoCtrc a)
        {
            switch (a.Situacao)
            {
                case SituacaoCtrc.Regular:
                    return SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeRegular;
                case SituacaoCtrc.ExtemporaneoRegular:
                    return SituacaoDoDocumentoFiscal.EscrituracaoExtemporaneaDocumentoRegular;
                case SituacaoCtrc.Cancelado:
                    return SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeCancelado;
                case SituacaoCtrc.CanceladoExtemporaneo:
                    return SituacaoDoDocumentoFiscal.EscrituracaoExtemporaneaDocumentoCancelado;
                case SituacaoCtrc.Denegado:
                    return SituacaoDoDocumentoFiscal.DocumentoDenegado;
                case SituacaoCtrc.Inutilizado:
                    return SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeNumeracaoInutilizada;
                case SituacaoCtrc.Substituido:
                    return SituacaoDoDocumentoFiscal.DocumentoFiscalEletronicoComplementar;
                case SituacaoCtrc.AnuladoIntegralmentePorSubstituicao:
                    return SituacaoDoDocumentoFiscal.EscrituracaoExtemporaneaDocumentoComplementar;
                case SituacaoCtrc.RegimeEspecial:
                    return SituacaoDoDocumentoFiscal.DocumentoFiscalEmitidoRegimeEspecial;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Emits a D100 per third-party transport document whose model is in the listed set.
        /// </summary>
        private void CriarRegistroCtectrc(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            foreach (var c in _movimentacoesCtrc
                .Where(a => a.Modelo.Modelo.In("08","07","8B","09","10","11","26","27","57","67"))
                .ToListEmptyWhenNull())
            {
                // Models other than "57" and "67" are skipped when issued on or after a fixed
                // cutoff date; older ones are still reported.
                if (!c.Modelo.Modelo.In("57", "67") && c.DataEmissao >= new System.DateTime(2019, 1, 1))
                    continue;
                var registroD100 = spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.CriarRegistroD100();
                registroD100.IND_OPER = TipoDeOperacao.Entrada;
                registroD100.IND_EMIT = EmitenteDoDocumentoFiscal.Terceiros;
                registroD100.COD_MOD = c.Modelo.Modelo;
                registroD100.COD_SIT = ObterSituacao(c);
                registroD100.SER = c.Serie;
                registroD100.SUB = c.Subserie;
                registroD100.NUM_DOC = c.Numero;

                // A voided document is added with only its identifying fields and status, without
                // an access key.
                if (c.Situacao == SituacaoCtrc.Inutilizado)
                {
                    spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD100(registroD100);
                }
                else
                {
                    registroD100.CHV_CTE = c.ChaveCTe;

                    // Cancelled and denied documents get the access key in addition, but no dates,
                    // values or participant.
                    if (c.Situacao.In(SituacaoCtrc.Cancelado, SituacaoCtrc.CanceladoExtemporaneo, SituacaoCtrc.Denegado))
                    {
                        spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD100(registroD100);
                    }
                    else
                    {
                        registroD100.DT_DOC = c.DataEmissao;

                        // The issuer's participant record is created with the issue date, and only
                        // for documents that carry full data.
                        ArquivoSpedFiscalBloco0.CriarRegistro0150(c.Emissor, spedFiscal, c.DataEmissao);

                        registroD100.COD_PART = c.Emissor.PessoaReferencia.ToStringOrEmpty();
                        registroD100.DT_A_P = c.DataUtilizacao;
                        registroD100.TP_CTe = c.TipoCte;

                        // A referenced key is written only for the substituted and
                        // annulled-by-substitution statuses.
                        if (c.Situacao.In(SituacaoCtrc.Substituido, SituacaoCtrc.AnuladoIntegralmentePorSubstituicao))
                        {
                            registroD100.CHV_CTE_REF = c.ChaveCTeReferenciada;
                        }

                        registroD100.VL_DOC = c.Total;
                        registroD100.VL_DESC = c.TotalDesconto;
                        registroD100.VL_SERV = c.TotalServico;
                        // When the document's percentage is not IPercentualTributado, the ICMS
                        // base and value are written as zero.
                        registroD100.VL_BC_ICMS = ((c.Percentual as IPercentualTributado)?.ValorBaseCalculo ?? decimal.Zero);
                        registroD100.VL_ICMS = ((c.Percentual as IPercentualTributado)?.Valor ?? decimal.Zero);
                        registroD100.VL_NT = c.TotalIsento;
                        registroD100.IND_FRT = c.ModalidadeFrete.ModalidadeEscrituracaoFiscal;

                        // Origin and destination municipality codes are filled only for models
                        // "57" and "67".
                        if (registroD100.COD_MOD.Equals("57") || registroD100.COD_MOD.Equals("67"))
                        {
                            registroD100.COD_MUN_ORIG = c.MunicipioInicio.CodigoIbge;
                            registroD100.COD_MUN_DEST = c.MunicipioFim.CodigoIbge;
                        }
                        MontaRegistrosD190(c, registroD100);
                        spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD100(registroD100);
                    }
                }
            }


        }

        /// <summary>
        /// Writes a single D190 carrying the document's own CST, CFOP, total and ICMS figures; the
        /// rate, base and value are zero when its percentage is not IPercentualTributado.
        /// </summary>
        private void MontaRegistrosD190(MovimentacaoCtrc a, IRegistroD100 b)
        {
            var registroD190 = b.CriarRegistroD190();
            registroD190.CST_ICMS = a.Percentual.SituacaoTributaria.Codigo;
            registroD190.CFOP = a.OperacaoFiscal.Cfop.Codigo;
            registroD190.VL_OPR = a.Total;
            registroD190.ALIQ_ICMS = (a.Percentual as IPercentualTributado)?.PercentualIcms ?? decimal.Zero;
            registroD190.VL_BC_ICMS = (a.Percentual as IPercentualTributado)?.ValorBaseCalculo ?? decimal.Zero;
            registroD190.VL_ICMS = (a.Percentual as IPercentualTributado)?.Valor ?? decimal.Zero;
            b.AdicionarRegistroD190(registroD190);
        }

        /// <summary>
        /// Writes a single D190 from the CTe's tax data; non-taxed taxes yield zero rate, base and
        /// ICMS.
        /// </summary>
        private void MontaRegistrosD190(ConhecimentoTransporteEletronico a, IRegistroD100 b)
        {
            var registroD190 = b.CriarRegistroD190();
            registroD190.CST_ICMS = a.Imposto.CodigoSituacaoTributaria;
            registroD190.CFOP = a.OperacaoFiscal.Cfop.Codigo;
            registroD190.ALIQ_ICMS = a.Imposto.To<IImpostoTributado>()?.PercentualIcms ?? decimal.Zero;
            registroD190.VL_OPR = a.ValorPrestacaoServico;
            registroD190.VL_BC_ICMS = a.Imposto.To<IImpostoTributado>()?.ValorBaseCalculoIcms ?? decimal.Zero;
            registroD190.VL_ICMS = a.Imposto.To<IImpostoTributado>()?.ValorIcms ?? decimal.Zero;

            // For CST 20 or 70 the reduced base is the operation value minus the ICMS base, e.g.
            // 100 and 80 give 20; for other CSTs VL_RED_BC keeps its default.
            if (a.Imposto.CodigoSituacaoTributaria == 20 || a.Imposto.CodigoSituacaoTributaria == 70)
            {
                registroD190.VL_RED_BC = registroD190.VL_OPR - registroD190.VL_BC_ICMS;
            }

            b.AdicionarRegistroD190(registroD190);
        }

        /// <summary>
        /// Expands each voided range into one own-issue outgoing D100 per number, with only model,
        /// series, number and status filled.
        /// </summary>
        private void CriarRegistroInutilizados(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            foreach (var i in _inutilizacoes)
            {
                // The bounds are inclusive, e.g. 10 to 12 yields numbers 10, 11 and 12. A range
                // whose start is above its end yields nothing.
                for (long c = i.NumeroInicial; c <= i.NumeroFinal; c++)
                {
                    var registroD100 = spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.CriarRegistroD100();
                    registroD100.IND_OPER = TipoDeOperacao.Saida;
                    registroD100.IND_EMIT = EmitenteDoDocumentoFiscal.PropriaEmissao;
                    registroD100.COD_MOD = i.Modelo.ToStringOrEmpty();
                    registroD100.SER = i.Serie;
                    registroD100.NUM_DOC = c;
                    registroD100.COD_SIT = SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeNumeracaoInutilizada;
                    spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD100(registroD100);
                }

            }
        }

        /// <summary>
        /// Emits a D100 per own CTe, outgoing and issued by the company itself; the level of detail
        /// depends on the status returned by ObterSituacao.
        /// </summary>
        private void CriarRegistroCtes(ParametrosArquivoSpedFiscal a, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            foreach (var c in _ctes)
            {
                // Denied CTes are skipped entirely when the period's final date is after a fixed
                // cutoff; before it they are reported with their key.
                if (a.DataFinal.Date > new System.DateTime(2022, 12, 31) && c.Denegado) continue;

                var registroD100 = spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.CriarRegistroD100();
                registroD100.IND_OPER = TipoDeOperacao.Saida;
                registroD100.IND_EMIT = EmitenteDoDocumentoFiscal.PropriaEmissao;
                // Model "67" is used for other-services CTes and "57" for all the others.
                registroD100.COD_MOD = (c.isOutrosServicos ? "67" : "57");
                registroD100.COD_SIT = ObterSituacao(c);
                registroD100.SER = c.Serie;
                registroD100.NUM_DOC = c.Numero;

                if (registroD100.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeNumeracaoInutilizada)
                {
                    spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD100(registroD100);
                }
                else
                {
                    registroD100.CHV_CTE = c.ChaveAcesso;

                    if (registroD100.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoOrEscrituracaoDFeCancelado || (registroD100.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoDenegado))
                    {
                        spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD100(registroD100);
                    }
                    else
                    {
                        // The tomador is the participant of a full record, and its 0150 record is
                        // created with the issue date.
                        var tomador = c.ObterTomador();
                        registroD100.COD_PART = tomador.PessoaReferencia.ToStringOrEmpty();
                        ArquivoSpedFiscalBloco0.CriarRegistro0150(tomador, spedFiscal,
                            c.DataHoraEmissao);
                        registroD100.DT_DOC = c.DataHoraEmissao;

                        MontaRegistrosD190(c, registroD100);

                        // Complementary CTes are added with participant, date and the D190 child,
                        // but without values, municipalities, D101 or D195.
                        if (registroD100.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoFiscalEletronicoComplementar)
                        {
                            spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD100(registroD100);
                        }
                        else
                        {
                            registroD100.DT_A_P = c.DataHoraEmissao;
                            registroD100.TP_CTe = c.Tipo;

                            if (c.Tipo == TipoCte.Substituto)
                            {
                                registroD100.CHV_CTE_REF = c.ChaveAcessoSubstituido;
                            }

                            registroD100.VL_DOC = c.ValorPrestacaoServico;
                            // Freight is on the issuer's own account when the sender is the
                            // company itself. Transport CTes also require the tomador type to be
                            // Remetente; in every other case it is on third parties.
                            registroD100.IND_FRT = (c.isOutrosServicos
                                ? c.Remetente.PessoaReferencia.Equals(c.EmpresaReferencia)
                                : (c.TipoTomador == TipoTomador.Remetente && c.Remetente.PessoaReferencia.Equals(c.EmpresaReferencia)))
                                ? ModalidadeFrete.PorContaEmitenteProprio : ModalidadeFrete.PorContaTerceiros;
                            registroD100.VL_SERV = c.ValorPrestacaoServico;
                            registroD100.VL_BC_ICMS = c.Imposto.To<IImpostoTributado>()?.ValorBaseCalculoIcms ?? decimal.Zero;
                            registroD100.VL_ICMS = c.Imposto.To<IImpostoTributado>()?.ValorIcms ?? decimal.Zero;
                            // Lifted nullable arithmetic: when the tax is not IImpostoTributado
                            // the subtraction yields null and the value becomes zero rather than
                            // the cargo value.
                            registroD100.VL_NT = (c.ValorCarga - c.Imposto.To<IImpostoTributado>()?.ValorBaseCalculoIcms) ?? decimal.Zero;
                            registroD100.COD_INF = ArquivoSpedFiscalBloco0.CriarRegistro0450(c.ObservacoesInteresseFisco, spedFiscal);
                            registroD100.COD_MUN_ORIG = c.MunicipioInicio.CodigoIbge;
                            registroD100.COD_MUN_DEST = c.MunicipioFim.CodigoIbge;

                            // D101 is null when the CTe has no tax sharing data.
                            registroD100.RegistroD101 = MontaRegistroD101(c);
                            // Two D195 observations are attempted, one per text; each may come
                            // back null when the text produces no 0460 code.
                            registroD100.AdicionarRegistroD195(AdicionarRegistroD195(c.ObservacoesInteresseContribuiteEDifal,spedFiscal));
                            registroD100.AdicionarRegistroD195(AdicionarRegistroD195(c.InformacoesAdicionaisInteresseFiscoImposto, spedFiscal));
                            spedFiscal.Arquivo.Versao.BlocoD.RegistroD001.AdicionarRegistroD100(registroD100);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Builds the D101 from the CTe's tax sharing values: the poverty fund value and the ICMS
        /// for the destination and origin states.
        /// </summary>
        private IRegistroD101 MontaRegistroD101(ConhecimentoTransporteEletronico a)
        {
            if (a.ImpostoPartilha.IsNull())
                return null;

            return new RegistroD101Default(a.ImpostoPartilha.ValorFundoCombatePobreza, a.ImpostoPartilha.ValorIcmsUFFim,
                a.ImpostoPartilha.ValorIcmsUFInicio);
        }

        /// <summary>
        /// Registers the text as a 0460 observation and wraps the returned code in a D195. A blank
        /// or whitespace code yields null instead of a record.
        /// </summary>
        private IRegistroD195 AdicionarRegistroD195(string texto, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            var cod_obs = ArquivoSpedFiscalBloco0.CriarRegistro0460(texto, spedFiscal);
            if (!string.IsNullOrWhiteSpace(cod_obs))
            {
                return new RegistroD195Default(cod_obs, texto);
            }

            return null;
        }
    }
}
