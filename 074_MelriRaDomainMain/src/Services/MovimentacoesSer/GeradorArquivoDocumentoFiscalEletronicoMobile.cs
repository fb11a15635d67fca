/*
 * Produces shareable files for fiscal and auxiliary sales documents, and every public method
 * returns a pair of full path and bare file name. For electronic fiscal documents, the digits of
 * the access key locate the authorized XML under the company's folder tree. The document type then
 * picks the DevExpress report that renders the PDF into a year-month folder: an NFC-e layout, a
 * CF-e SAT extract, or an NF-e DANFE layout chosen by the XML's print type. Sales orders, service
 * orders and quotes are projected into report models and exported, with an optional open password
 * taken from the customer's CPF/CNPJ. Boleto methods build one proxy per boleto installment and
 * hand file creation to BoletoService. Settings and people are read through injected repositories,
 * and the class keeps no mutable state between calls.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Projections;
using MelriRa.Domain.Main.Services.FinanceiroSer.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificadoTipo2;
using MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe;
using MelriRa.Infrastructure.Crosscutting.Report.ExtratoSat;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.OrdemServico;
using MelriRa.Infrastructure.Crosscutting.Report.Orcamento;
using MelriRa.Infrastructure.Crosscutting.Report.PedidoVenda;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    /// <summary>
    /// Implements IGeradorArquivoDocumentoFiscalEletronicoMobile; the four dependencies are set
    /// once in the constructor and only read afterwards, so one instance can serve repeated calls.
    /// </summary>
    [DoNotVirtualize]
    public class GeradorArquivoDocumentoFiscalEletronicoMobile : IGeradorArquivoDocumentoFiscalEletronicoMobile
    {

        #region Atributos
        /// <summary>
        /// Turns each boleto installment, together with the company and the customer, into the
        /// IBoletoProxy objects that BoletoService renders.
        /// </summary>
        private readonly IBoletoProxyService _boletoProxyService;

        /// <summary>
        /// Looks up people by reference: the company and, for boletos, the customer; in the NF-e
        /// branch the company is cast to Emitente.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        /// <summary>
        /// Per-company settings, fetched with the company reference or the emitter Id converted to
        /// string; they drive layout choices and PDF password protection.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        /// <summary>
        /// Server-level settings, read only in the NF-e branch to decide whether reform-tax totals
        /// are suppressed on the DANFE.
        /// </summary>
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        #endregion

        #region Construtores.
        public GeradorArquivoDocumentoFiscalEletronicoMobile(IBoletoProxyService boletoProxyService,
                                                             IPessoaRepositoryRead pessoaRepositoryRead,
                                                             IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                                             IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead): base()
        {
            _boletoProxyService = boletoProxyService;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }
        #endregion

        /// <summary>
        /// Renders the authorized fiscal document to PDF and returns (full PDF path, PDF file
        /// name). The path and name are computed before any branch runs, so when Tipo matches none
        /// of the three handled types the same pair is returned but no report is exported.
        /// </summary>
        public KeyValuePair<string, string> GerarPdf(DocumentoFiscal documentoFiscal)
        {
            // The company's CPF/CNPJ, cleaned with RemoveCaracteresAlfanumerico, roots every
            // folder that GeradorArquivos resolves below.
            var geradorArquivos = new GeradorArquivos(documentoFiscal.Empresa.CpfCnpj.RemoveCaracteresAlfanumerico());

            // Only digits are kept so the key can serve as a file name and be parsed by
            // GeradorArquivos for type and year-month.
            var chaveAcesso = documentoFiscal.ObterChaveAcesso().ApenasNumeros();

            // Despite its name this holds the path of the authorized XML file itself: it is read
            // as XML below, and GerarXml takes Path.GetFileName of the same value.
            var nomePastaCompleto = geradorArquivos.ObterCaminhoXmlPastaAutorizados(chaveAcesso);

            var tipoDocumento = geradorArquivos.ObterTipoDocumentoPorChaveAcesso(chaveAcesso);

            var anoMes = geradorArquivos.ObterAnoMesPorChaveAcesso(chaveAcesso);

            // The output folder depends on the document type and the year-month, both derived from
            // the key rather than from the entity, so the PDF lands beside documents of the same
            // kind and period.
            var nomeCaminhoPasta = geradorArquivos.ObterPastaImpressosPdfAnoMes(tipoDocumento, anoMes);

            // The PDF is named after the access key, so each fiscal document maps to one fixed PDF
            // path.
            var nomeArquivo = $"{chaveAcesso}.pdf";

            var nomeArquivoComCaminho = Path.Combine(nomeCaminhoPasta, nomeArquivo);

            // Fetched once for all branches; the NFC-e branch and the portrait and landscape NF-e
            // layouts dereference Saida and Geral on it directly.
            var configuracao = _configuracaoRepositoryRead.Get(documentoFiscal.EmpresaReferencia.ToString());

            #region NFCe

            // NFC-e: the authorized XML is deserialized into NFeProc and rendered either on an A4
            // page or on the roll layout, as the ImprimirDanfeNfceEmFolhaA4 setting chooses.
            if (documentoFiscal.Tipo == TipoMovimentacao.NotaFiscalConsumidor)
            {
                var empresa = _pessoaRepositoryRead.GetById(documentoFiscal.EmpresaReferencia);

                var nFeProc = HelperXml.StringXmlToObject(HelperXml.XmlToString(nomePastaCompleto), typeof(NFeProc)) as NFeProc;

                // A single "Via" parameter with value 1 goes to the report together with the
                // parsed document through Parametros.
                var listaParametros = new List<IParametro>
                {
                    new Parametro
                    {
                        Tipo = typeof (int),
                        Titulo = "Via",
                        Valor =  1
                    }
                };

                var parametros = new Parametros
                {
                    ListaDeParametros = listaParametros,
                    Objeto = nFeProc
                };

                if (configuracao.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
                {
                    // The A4 report is disposed by the using block after export.
                    using (var relatorioDanfeNfceA4 = new RelatorioDanfeNfceA4(nFeProc, empresa.Imagem, configuracao.Saida.ImprimirDadosDoEncerranteItemDanfeNfce.Valor))
                    {

                        relatorioDanfeNfceA4.Parametros = parametros;

                        #region Processamento
                        relatorioDanfeNfceA4.Processar().ExportToPdf(nomeArquivoComCaminho);
                        #endregion processamento
                    }
                }
                else
                {
                    // The roll layout takes the detail, summarized-item, summarized-DANFE and
                    // encerrante flags from the settings, plus the literal 30 and the company
                    // image.
                    var relatorioDanfeNfc79Mm80Mm = new RelatorioDanfeNfce79Mm80Mm(nFeProc, configuracao.Saida.ImprimirDetalheDaVendaNfce.Valor, configuracao.Saida.ImprimirItemResumidoDanfeNfce.Valor, configuracao.Saida.ImprimirDanfeNfceResumido.Valor, 30, empresa.Imagem, configuracao.Saida.ImprimirDadosDoEncerranteItemDanfeNfce.Valor)
                    {
                        Parametros = parametros
                    };

                    // The XtraReport returned by Processar is disposed by the using block, and the
                    // wrapper object is disposed separately just after.
                    using (var xtraReport = relatorioDanfeNfc79Mm80Mm.Processar())
                    {
                        xtraReport.ExportToPdf(nomeArquivoComCaminho);
                    }

                    relatorioDanfeNfc79Mm80Mm.Dispose();
                }

                
            }

            #endregion NFCe
            #region SAT
            // CF-e SAT: the XML text is projected straight into a DTO instead of being
            // deserialized into NFeProc, and a builder assembles the 79/80 mm extract.
            if (documentoFiscal.Tipo == TipoMovimentacao.CupomFiscalEletronico)
            {
                var empresa = _pessoaRepositoryRead.GetById(documentoFiscal.EmpresaReferencia);

                var cFeDto = CFeProjections.ProjectedAsCFeDto(HelperXml.XmlToString(nomePastaCompleto));

                var extratoCfeSatAutorizado = ExtratoCfeSatAutorizado79Mm80Mm.Criar().ComCFe(cFeDto).ComEmpresaLogadaImagemComprimida(empresa.Imagem);

                // The state IBGE code comes from the company's main address; if the wallet,
                // address, municipality or state is null, the chain yields null and 35 is used.
                var extratoCfeSat = extratoCfeSatAutorizado.ComCodigoIbgeUf(empresa.Carteira?.EnderecoPrincipal?.To<EnderecoNacional>().Municipio?.Uf?.CodigoIbge ?? 35).Build();

                extratoCfeSat.Processar().ExportToPdf(nomeArquivoComCaminho);

                extratoCfeSat.Dispose();
            }
            #endregion sat
            #region NFE
            // NF-e: the layout is chosen by the print type stored in the XML, not by a local
            // setting.
            if (documentoFiscal.Tipo == TipoMovimentacao.NotaFiscal)
            {
                var nFeProc = HelperXml.StringXmlToObject(HelperXml.XmlToString(nomePastaCompleto), typeof(NFeProc)) as NFeProc;

                // Cast with as; the portrait, landscape and type-6 layouts read CpfCnpj or images
                // from emitente.
                var emitente = _pessoaRepositoryRead.GetById(documentoFiscal.EmpresaReferencia) as Emitente;

                // Falls back to 2 when any link is null; this value feeds only the default
                // simplified layout, since portrait and landscape read the setting without null
                // checks.
                var casasDecimaisQuantidade = configuracao?.Geral?.CasasDecimaisQuantidade?.Valor ?? 2;

                // The suppression flag combines company and server settings, and every layout
                // except type 6 receives it.
                var suprimirTotaisReformaTributariaDanfeNfe = Configuracao.SuprimirTotaisReformaTributariaDanfeNfe(configuracao,
                    _configuracaoServidorRepositoryRead.Get(documentoFiscal.EmpresaReferencia.ToString()));

                // Left unassigned here; every switch branch, including default, assigns it, so the
                // export below always has a report.
                XtraReport xtraReport;

                var listaParametros = new List<IParametro>
                {
                    new Parametro
                    {
                        Tipo = typeof (int),
                        Titulo = "Via",
                        Valor =  1
                    }
                };

                var parametros = new Parametros
                {
                    ListaDeParametros = listaParametros,
                    Objeto = nFeProc
                };

                // tpImp 1 gives portrait, 2 landscape and 6 the simplified type 2; any other
                // value, such as 3, falls to the default simplified layout.
                switch (nFeProc.NFe.InfNFe.Ide.tpImp)
                {
                    case 1:

                        // Portrait is the only layout that receives the option to show signature
                        // and receipt date on every page; both full layouts use fixed margins of
                        // 50.
                        xtraReport = new RelatorioDanfeRetrato()
                                      .ComNfeProc(nFeProc)
                                      .ComCpfCnpj(emitente.CpfCnpj)
                                      .ComImagem(emitente.Imagem)
                                      .ComImagemMarcaAgua(emitente.ImagemMarcaAgua)
                                      .ComTransparenciaMarcaAgua(emitente.TransparenciaMarcaAgua)
                                      .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(50)
                                      .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(50)
                                      .ComExibirAssinaturaDataRecebimentoTodasPaginase(configuracao.Saida.ExibirAssinaturaDataRecebimentoTodasPaginas.Valor)
                                      .ComImprimirItemResumidoDanfeNfe(configuracao.Saida.ImprimirItemResumidoDanfeNfe.Valor)
                                      .ComCasasDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                                      .ComImprimirCodigoBarrasItemDanfeNfe(configuracao.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                                      .ComImprimirFcpItemDanfeNfe(configuracao.Saida.ImprimirFcpItemDanfeNfe.Valor)
                                      .ComImprimirStItemDanfeNfe(configuracao.Saida.ImprimirStItemDanfeNfe.Valor)
                                      .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(configuracao.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                                      .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(configuracao.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                                      .ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributariaDanfeNfe)
                                      .Processar();

                        break;
                    case 2:

                        xtraReport = new RelatorioDanfePaisagem()
                                      .ComNfeProc(nFeProc)
                                      .ComCpfCnpj(emitente.CpfCnpj)
                                      .ComImagem(emitente.Imagem)
                                      .ComImagemMarcaAgua(emitente.ImagemMarcaAgua)
                                      .ComTransparenciaMarcaAgua(emitente.TransparenciaMarcaAgua)
                                      .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(50)
                                      .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(50)
                                      .ComImprimirItemResumidoDanfeNfe(configuracao.Saida.ImprimirItemResumidoDanfeNfe.Valor)
                                      .ComCasasDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                                      .ComImprimirCodigoBarrasItemDanfeNfe(configuracao.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                                      .ComImprimirFcpItemDanfeNfe(configuracao.Saida.ImprimirFcpItemDanfeNfe.Valor)
                                      .ComImprimirStItemDanfeNfe(configuracao.Saida.ImprimirStItemDanfeNfe.Valor)
                                      .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(configuracao.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                                      .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(configuracao.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                                      .ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributariaDanfeNfe)
                                      .Processar();

                        break;

                    case 6:

                        // Only this layout uses the "Via" Parametros built above, and it reuses
                        // the NFC-e summarized flag ImprimirDanfeNfceResumido.
                        xtraReport = new RelatorioDanfeSimplificadoTipo2(nFeProc, configuracao.Saida.ImprimirDanfeNfceResumido.Valor, 50, emitente.Imagem)
                        {
                            Parametros = parametros
                        }.Processar();
                        break;

                    default:

                        xtraReport = new RelatorioDanfeSimplificado()
                                      .ComNfeProc(nFeProc)
                                      .ComCasasDecimaisQuantidade(casasDecimaisQuantidade)
                                      .ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributariaDanfeNfe)
                                      .Processar();

                        break;
                }

                // A single export and dispose covers whichever layout the switch produced.
                xtraReport.ExportToPdf(nomeArquivoComCaminho);
                xtraReport.Dispose();
            }
            #endregion NFE

            // The key stays the full path so callers can open the file, and the value is the bare
            // name to present or attach.
            return new KeyValuePair<string, string>(nomeArquivoComCaminho, nomeArquivo);
        }

        /// <summary>
        /// Método para gerar um pdf para ser enviado da venda de nf gerado pelo gerenciador
        /// </summary>
        public KeyValuePair<string, string> GerarPdf(DocumentoAuxiliarVenda documentoAuxiliarVenda, Emitente emitente)
        {
            // Despite its name the variable holds a folder path: the company's PedidoVenda PDF
            // folder for the issue year-month, formatted as yyyyMM.
            var GeradorArquivos = new GeradorArquivos(documentoAuxiliarVenda.Empresa.CpfCnpj.RemoveCaracteresAlfanumerico()).ObterPastaImpressosPdfAnoMes(TipoDocumento.PedidoVenda, documentoAuxiliarVenda.DataHoraEmissao.ToString("yyyyMM"));

            // The number is padded to nine digits: Numero 123 gives "PedidoVenda_000000123.pdf".
            var nomeArquivo = $"{TipoDocumento.PedidoVenda}_{documentoAuxiliarVenda.Numero:000000000}.pdf";

            var nomeArquivoComCaminho = Path.Combine(GeradorArquivos, nomeArquivo);

            // Morfar projects the sales document and emitter into the model that
            // RelatorioPedidoVenda renders.
            var relatorioPedidoVenda = new RelatorioPedidoVenda(MovimentacaoReportProjection.Morfar(documentoAuxiliarVenda, emitente));

            // Protection needs the emitter's setting and a cleaned customer CPF/CNPJ of at least
            // six characters, which guarantees CopiarTexto(6) has enough input; a five-character
            // value exports without a password.
            if (_configuracaoRepositoryRead.Get(emitente.Id.ToString()).Geral.ProtegerPdfExportadoComSenha.Valor &&
                documentoAuxiliarVenda.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
            {
                // Processar runs once, in whichever branch is taken, and only the open password is
                // set in the export options.
                relatorioPedidoVenda.Processar().ExportToPdf(nomeArquivoComCaminho, new PdfExportOptions { PasswordSecurityOptions = { OpenPassword = documentoAuxiliarVenda.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6) } });
            }
            else
            {
                relatorioPedidoVenda.Processar().ExportToPdf(nomeArquivoComCaminho);
            }

            // The report wrapper is disposed after export whichever branch ran.
            relatorioPedidoVenda.Dispose();

            return new KeyValuePair<string, string>(nomeArquivoComCaminho, nomeArquivo);
        }

        /// <summary>
        /// Método para gerar um pdf para ser enviado da venda de os
        /// </summary>
        public KeyValuePair<string, string> GerarPdf(DocumentoAuxiliarVendaOrdemServico documentoAuxiliarVendaOrdemServico, Emitente emitente, PageList paginasAnexas = null)
        {
            var GeradorArquivos = new GeradorArquivos(documentoAuxiliarVendaOrdemServico.Empresa.CpfCnpj.RemoveCaracteresAlfanumerico()).ObterPastaImpressosPdfAnoMes(TipoDocumento.OrdemServico, documentoAuxiliarVendaOrdemServico.DataHoraEmissao.ToString("yyyyMM"));

            var nomeArquivo = $"{TipoDocumento.OrdemServico}_{documentoAuxiliarVendaOrdemServico.Numero:000000000}.pdf";

            var nomeArquivoComCaminho = Path.Combine(GeradorArquivos, nomeArquivo);

            var relatorioOrdemServico = new RelatorioOrdemServico(MovimentacaoReportProjection.Morfar(documentoAuxiliarVendaOrdemServico, emitente));

            var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

            // Processar is called once up front so the same report instance can receive attached
            // pages before export.
            var xtraReport = relatorioOrdemServico.Processar();            

            // A null or empty page list skips the attachment step and exports the report as
            // generated.
            if (HelperObject.IsNotNull(paginasAnexas) && paginasAnexas.Count > 0)
            {
                // CreateDocument builds the report's own pages first, so the attached pages are
                // appended after them in the exported file.
                xtraReport.CreateDocument();
                xtraReport.Pages.AddRange(paginasAnexas);
            }

            if (configuracao.Geral.ProtegerPdfExportadoComSenha.Valor &&
                documentoAuxiliarVendaOrdemServico.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
            {
                xtraReport.ExportToPdf(nomeArquivoComCaminho, new PdfExportOptions { PasswordSecurityOptions = { OpenPassword = documentoAuxiliarVendaOrdemServico.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6) } });
            }
            else
            {
                xtraReport.ExportToPdf(nomeArquivoComCaminho);
            }

            // Only the wrapper is disposed here; the XtraReport obtained from Processar gets no
            // separate Dispose call.
            relatorioOrdemServico.Dispose();

            return new KeyValuePair<string, string>(nomeArquivoComCaminho, nomeArquivo);
        }

        /// <summary>
        /// Método para gerar um pdf do montante gerado pelo Orçamento do Gerenciador
        /// </summary>
        public KeyValuePair<string, string> GerarPdf(Orcamento orcamento, Emitente emitente)
        {
            var GeradorArquivos = new GeradorArquivos(orcamento.Empresa.CpfCnpj.RemoveCaracteresAlfanumerico()).ObterPastaImpressosPdfAnoMes(TipoDocumento.PedidoVenda, orcamento.DataHoraEmissao.ToString("yyyyMM"));

            var nomeArquivo = $"{TipoDocumento.PedidoVenda}_{orcamento.Numero:000000000}.pdf";

            var nomeArquivoComCaminho = Path.Combine(GeradorArquivos, nomeArquivo);

            var relatorioOrcamento = new RelatorioOrcamento(MovimentacaoReportProjection.Morfar(orcamento, emitente));

            // Password protection follows the same rule as sales orders: the emitter's setting
            // plus a cleaned customer CPF/CNPJ of at least six characters.
            if (_configuracaoRepositoryRead.Get(emitente.Id.ToString()).Geral.ProtegerPdfExportadoComSenha.Valor &&
                orcamento.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
            {
                relatorioOrcamento.Processar().ExportToPdf(nomeArquivoComCaminho, new PdfExportOptions { PasswordSecurityOptions = { OpenPassword = orcamento.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6) } });
            }
            else
            {
                relatorioOrcamento.Processar().ExportToPdf(nomeArquivoComCaminho);
            }

            relatorioOrcamento.Dispose();

            return new KeyValuePair<string, string>(nomeArquivoComCaminho, nomeArquivo);
        }

        /// <summary>
        /// No file is created here: it resolves the authorized XML path from the access key and
        /// returns it with its file name, without checking that the file exists.
        /// </summary>
        public KeyValuePair<string, string> GerarXml(DocumentoFiscal documentoFiscal)
        {
            var geradorArquivos = new GeradorArquivos(documentoFiscal.Empresa.CpfCnpj.RemoveCaracteresAlfanumerico());

            var chaveAcesso = documentoFiscal.ObterChaveAcesso().ApenasNumeros();

            var nomePastaCompleto = geradorArquivos.ObterCaminhoXmlPastaAutorizados(chaveAcesso);

            var nomeArquivo = Path.GetFileName(nomePastaCompleto);

            return new KeyValuePair<string, string>(nomePastaCompleto, nomeArquivo);
        }

        /// <summary>
        /// Only installments of type ParcelaRecebimentoBoleto are rendered; the path is empty when
        /// there are none or rendering fails, while the name "Boleto_000000123.pdf" (for Numero
        /// 123) is returned either way.
        /// </summary>
        public KeyValuePair<string, string> GerarBoletos(DocumentoFiscal documentoFiscal)
        {
            var empresa = _pessoaRepositoryRead.GetById(documentoFiscal.EmpresaReferencia);

            var pessoa = _pessoaRepositoryRead.GetById(documentoFiscal.Pessoa.PessoaReferencia);

            return new KeyValuePair<string, string>(ObterBoletosAsPdf(documentoFiscal.PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimentoBoleto>(), empresa, pessoa), $"Boleto_{documentoFiscal.Numero:000000000}.pdf");
        }

        /// <summary>
        /// Same lookups and filtering as GerarBoletos but uses the mobile PNG rendering; the
        /// returned name still carries the .pdf extension.
        /// </summary>
        public KeyValuePair<string, string> GerarBoletos80mm(DocumentoFiscal documentoFiscal)
        {
            var empresa = _pessoaRepositoryRead.GetById(documentoFiscal.EmpresaReferencia);

            var pessoa = _pessoaRepositoryRead.GetById(documentoFiscal.Pessoa.PessoaReferencia);

            return new KeyValuePair<string, string>(ObterBoletosAsPngMobile(documentoFiscal.PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimentoBoleto>(), empresa, pessoa), $"Boleto_{documentoFiscal.Numero:000000000}.pdf");
        }

        #region métodos privados auxiliares

        /// <summary>
        /// Este método retorna o arquivo pdf dos boletos.
        /// </summary>
        private string ObterBoletosAsPdf(IEnumerable<ParcelaRecebimentoBoleto> boletos, Pessoa empresa, Pessoa pessoa)
        {
            try
            {
                // Any() short-circuits an empty sequence to an empty path without calling
                // BoletoService; otherwise every installment is turned into a proxy and the list
                // is rendered in one file.
                return boletos.Any() ? BoletoService.ObterArquivoPdf(boletos.Select(recebimentoBoleto => (IBoletoProxy)_boletoProxyService.RetornarBoletoProxy(recebimentoBoleto, empresa, pessoa)).ToList()) : string.Empty;
            }
            catch (System.Exception exception)
            {
                // Any exception is logged with its stack trace and the result of GetLastException,
                // then swallowed so the caller gets an empty path instead of an error.
                new GerarLog().GravarLog($"Erro! StackTrace: {exception.StackTrace} Exception: {HelperException.GetLastException(exception)}");

                return string.Empty;
            }
        }

        /// <summary>
        /// Este método retorna o arquivo dos boletos no formato para dispositivos móveis.
        /// </summary>
        private string ObterBoletosAsPngMobile(IEnumerable<ParcelaRecebimentoBoleto> boletos, Pessoa empresa, Pessoa pessoa)
        {
            try
            {
                // Mirrors ObterBoletosAsPdf, including the empty-sequence shortcut, but calls
                // ObterArquivoPdfMobilePng.
                return boletos.Any() ? BoletoService.ObterArquivoPdfMobilePng(boletos.Select(recebimentoBoleto => (IBoletoProxy)_boletoProxyService.RetornarBoletoProxy(recebimentoBoleto, empresa, pessoa)).ToList()) : string.Empty;
            }
            catch (System.Exception exception)
            {
                // Failures are logged the same way and turned into an empty path, so
                // GerarBoletos80mm never throws from rendering.
                new GerarLog().GravarLog($"Erro! StackTrace: {exception.StackTrace} Exception: {HelperException.GetLastException(exception)}");

                return string.Empty;
            }
        }

        #endregion
    }
}
