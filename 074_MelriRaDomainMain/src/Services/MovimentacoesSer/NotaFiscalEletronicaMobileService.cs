/*
 * Turns a mobile order into an electronic invoice (NFe), transmits it, stores it and returns its
 * DANFE as a Base64 image with the invoice number and series. CriarNotaFiscalEletronica builds the
 * invoice through the order's PreencherDependencias chain. It transmits the invoice and saves it,
 * and if the invoice is authorized it runs Efetivar on a low-priority background thread that saves
 * it again. A rejected invoice raises an exception; otherwise the stored processed XML is read
 * back, deserialized, drawn with the report layout chosen by tpImp, exported as PNG and wrapped in
 * an Impressao. ObterImpressoPorDocumentoFiscalId sends an already saved invoice down the same
 * printing path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.Impressao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificadoTipo2;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class NotaFiscalEletronicaMobileService : INotaFiscalEletronicaMobileService
    {
        /// <summary>
        /// Transmission service: every document goes through its Transmitir with a one-element
        /// array.
        /// </summary>
        private readonly INotaFiscalEletronicaService _notaFiscalEletronicaService;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        /// <summary>
        /// The only write access here; it persists the invoice after transmission and again from
        /// the background thread after Efetivar.
        /// </summary>
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        /// <summary>
        /// Used only to load an existing document for reprinting.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        /// <summary>
        /// These read repositories, from here to the end of the field list, serve only as arguments
        /// to PreencherDependencias.
        /// </summary>
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryRead<TabelaPreco> _tabelaRepositoryRead;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;
        private readonly IRepositoryEmpresaRead<RelacaoEspecieConta> _relacaoEspecieContaRepositoryRead;

        /// <summary>
        /// Stores each dependency as given, with no null checks, so a missing dependency fails only
        /// when the member that uses it runs.
        /// </summary>
        public NotaFiscalEletronicaMobileService(INotaFiscalEletronicaService notaFiscalEletronicaService,
                                                 IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
                                                 IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
                                                 IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                                 IPessoaRepositoryRead pessoaRepositoryRead,
                                                 ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
                                                 IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                                 IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
                                                 IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                                 IContaRepositoryRead contaRepositoryRead,
                                                 IRepositoryRead<TabelaPreco> tabelaRepositoryRead,
                                                 IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
                                                 IObjetoRepositoryRead objetoRepositoryRead,
                                                 IRepositoryEmpresaRead<RelacaoEspecieConta> relacaoEspecieContaRepositoryRead,
                                                 IMovimentacaoRepositoryRead movimentacaoRepositoryRead)
        {
            _notaFiscalEletronicaService = notaFiscalEletronicaService;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _tabelaRepositoryRead = tabelaRepositoryRead;
            _formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
            _objetoRepositoryRead = objetoRepositoryRead;
            _relacaoEspecieContaRepositoryRead = relacaoEspecieContaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
        }

        #region Metodos publicos

        /// <summary>
        /// Criar a nota de acordo com o codigo do Pedido
        /// </summary>
        /// <param name="empresa"></param>
        /// <param name="usuarioIdentity"></param>
        /// <param name="pedidoMobile"></param>
        /// <returns></returns>
        public Impressao CriarNotaFiscalEletronica(Emitente empresa, IUsuarioIdentity usuarioIdentity, PedidoMobile pedidoMobile)
        {
            // The configuration is keyed by the user's company id here; it feeds both invoice
            // creation and the DANFE options used in printing.
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            // The order loads its related data through these repositories and then builds the
            // invoice; the cast throws InvalidCastException if CriarNotaFiscalEletronicaSaida
            // returns any other movement type.
            var notaFiscalEletronciaSaida =
                (NotaFiscalEletronicaSaida)
                    pedidoMobile.PreencherDependencias(_objetoRepositoryRead,
                                                       _formaPagamentoRepositoryRead,
                                                       _tabelaRepositoryRead,
                                                       _configuracaoRepositoryRead,
                                                       _configuracaoServidorRepositoryRead,
                                                       _pessoaRepositoryRead,
                                                       _sequenciaMovimentacaoRepositoryRead,
                                                       null,
                                                       _produtoServicoEmpresaRepositoryRead,
                                                       _abastecimentoRepositoryRead,
                                                       _operacaoFiscalRepositoryRead,
                                                       _contaRepositoryRead,
                                                       _relacaoEspecieContaRepositoryRead,
                                                       empresa,
                                                       usuarioIdentity.NomeUsuario,
                                                       0,
                                                       TipoMovimentacao.NFE,
                                                       configuracao)
                                 .CriarNotaFiscalEletronicaSaida();

            // Despite the name, transmission and the first save are synchronous; only
            // effectivation runs on another thread, so the situation checked next is the one
            // stored after transmission.
            TransmitirDocumentoFiscalAssincrono(usuarioIdentity, notaFiscalEletronciaSaida);

            // A rejected invoice has already been saved, so the caller gets an exception carrying
            // the history note and no print; situations other than Rejeitado still go on to
            // printing.
            if (notaFiscalEletronciaSaida.Situacao.Is<Rejeitado>())
            {
                throw new Exception(notaFiscalEletronciaSaida.Historico.Observacao);
            }

            // Printing starts while the effectivation thread may still be running on the same
            // invoice object.
            return CriarObjetoImpressaoComBaseNoNfeProcECodigoPedido(notaFiscalEletronciaSaida, configuracao, empresa);
        }

        /// <summary>
        /// Transmits, saves, and for authorized invoices starts effectivation in the background,
        /// returning without waiting for it.
        /// </summary>
        private void TransmitirDocumentoFiscalAssincrono(IUsuarioIdentity usuarioIdentity, NotaFiscalEletronicaSaida notaFiscalEletronciaSaida)
        {
            Transmitir(usuarioIdentity, notaFiscalEletronciaSaida);
            // Saving before the Autorizado check keeps the outcome of transmission for
            // non-authorized invoices too, since they return right after.
            _movimentacaoRepositoryWrite.Update(notaFiscalEletronciaSaida);

            // Only an authorized invoice is effectivated.
            if (notaFiscalEletronciaSaida.Situacao.IsNot<Autorizado>())
                return;

            // The caller never joins this thread; as a background thread it is stopped if the
            // process ends before Efetivar and the save finish.
            var thread = new Thread(() =>
                {
                    try
                    {
                        notaFiscalEletronciaSaida.Efetivar(usuarioIdentity.NomeUsuario);
                    }
                    catch (Exception ex)
                    {
                        // A failure in Efetivar becomes a history entry that keeps the current
                        // situation code, so the invoice stays Autorizado and only the exception
                        // message is recorded.
                        notaFiscalEletronciaSaida.AdicionarHistoricoSemAlterarSituacao(
                            FluentFactory<HistoricoFactory>.Init()
                                .SetarObservacao(string.Format("Um erro inesperado ocorreu: {0}", ex.Message))
                                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                .SetarSituacaoMovimentacao(notaFiscalEletronciaSaida.Situacao.Codigo)
                                .Criar());
                    }
                    finally
                    {
                        // Runs on success and on failure alike, so either the effectivated invoice
                        // or the added history entry is persisted.
                        _movimentacaoRepositoryWrite.Update(notaFiscalEletronciaSaida);
                    }
                })
                {
                    IsBackground = true,
                    Priority = ThreadPriority.Lowest
                };

            thread.Start();
        }

        private void Transmitir(IUsuarioIdentity usuarioIdentity, IDocumentoFiscalEletronico documentoFiscalEletronico)
        {
            // Wraps the single document in a one-element array for the batch-style service call,
            // passing null as the third argument.
            _notaFiscalEletronicaService.Transmitir(new IDocumentoFiscalEletronico[] { documentoFiscalEletronico }, usuarioIdentity, null);
        }

        #endregion

        #region Metodos Privados
        /// <summary>
        /// Loads the processed XML, renders it, and tags the result with number and series; if
        /// rendering fails, RelatorioBase64 is null but number and series are still set.
        /// </summary>
        private Impressao CriarObjetoImpressaoComBaseNoNfeProcECodigoPedido(NotaFiscalEletronicaSaida nfe, Configuracao configuracao, Emitente empresaAtiva)
        {
            var nfeProc = ObterNFeProc(nfe);

            var impressao = new Impressao();

            // Returns null instead of throwing on any rendering error, including a null nfeProc
            // from the step above.
            var relatorioBase64 = ObterImpressoBase64(nfeProc, configuracao, empresaAtiva);
            impressao.RelatorioBase64 = relatorioBase64;

            var informacaoDocumento = InformacaoDocumento.Criar()
                    .ComNumero(nfe.Numero)
                    .ComSerie(nfe.Serie);

            impressao.ComInformacaoDocumento(informacaoDocumento);

            return impressao;
        }

        /// <summary>
        /// Reads the stored processed XML of the invoice by its access key, in the files tied to
        /// the issuing company's CPF/CNPJ.
        /// </summary>
        public NFeProc ObterNFeProc(NotaFiscalEletronica nfe)
        {
            var geradorArquivos = new GeradorArquivos(nfe.Empresa.CpfCnpj);

            // When the situation code equals 4 the XML comes from ObterProcNfeCancelada; for every
            // other code it comes from ObterProcNfe.
            var conteudoXml = nfe.Situacao.Codigo.Equals(4)
                                  ? geradorArquivos.ObterProcNfeCancelada(nfe.ChaveAcesso)
                                  : geradorArquivos.ObterProcNfe(nfe.ChaveAcesso);

            // The `as` cast yields null when the XML does not deserialize to NFeProc;
            // ObterImpressoBase64 then fails on nfeProc.NFe inside its try and returns null.
            return HelperXml.StringXmlToObject(conteudoXml, typeof(NFeProc)) as NFeProc;
        }

        /// <summary>
        /// Renders the DANFE layout chosen by the XML's tpImp and returns it as a Base64 PNG, or
        /// null after logging if any step throws.
        /// </summary>
        public string ObterImpressoBase64(NFeProc nfeProc, Configuracao configuracao, Emitente emitente)
        {
            try
            {
                var ms = new MemoryStream();

                // A single "Via" parameter set to 1; parametrosRelatorio is assigned only to the
                // simplified type 2 report below, so the other layouts ignore it.
                var parametros = new List<IParametro> { new Parametro { Tipo = typeof(int), Titulo = "Via", Valor = 1 } };

                var parametrosRelatorio = new Parametros
                {
                    ListaDeParametros = parametros,
                    Objeto = nfeProc
                };

                XtraReport relatorioDanfe;

                // Server configuration is read by the emitter id and combined with the company
                // configuration into one flag shared by all four layouts.
                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(emitente.Id.ToString());

                var suprimirTotaisReformaTributariaDanfeNfe = Configuracao.SuprimirTotaisReformaTributariaDanfeNfe(configuracao, configuracaoServidor);

                // tpImp selects the layout: 1 gives portrait, 2 landscape, 6 simplified type 2,
                // and any other value, for example 3 or 0, falls to the plain simplified report.
                switch (nfeProc.NFe.InfNFe.Ide.tpImp)
                {
                    // Portrait takes the emitter's logo and watermark, fixed left and top margins
                    // of 50, and the per-item printing options from the output configuration.
                    case 1: // danfe retrato
                        relatorioDanfe = new RelatorioDanfeRetrato()
                            .ComNfeProc(nfeProc)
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
                    // Same options as portrait except the signature and receipt date flag, which
                    // only portrait receives.
                    case 2: // danfe paisagem
                        relatorioDanfe = new RelatorioDanfePaisagem()
                            .ComNfeProc(nfeProc)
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
                    case 6: // danfe simplificado tipo 2
                        // Built through its constructor with the summarized-print flag, the value
                        // 50 and the emitter logo, and is the only layout given the "Via"
                        // parameters.
                        relatorioDanfe = new RelatorioDanfeSimplificadoTipo2(nfeProc, configuracao.Saida.ImprimirDanfeNfceResumido.Valor, 50, emitente.Imagem)
                        {
                            Parametros = parametrosRelatorio
                        }.Processar();
                        break;

                    // The plain simplified layout gets only the quantity decimal places and the
                    // suppression flag; no logo, watermark or item options.
                    default: // danfe simplificado
                        relatorioDanfe = new RelatorioDanfeSimplificado()
                            .ComNfeProc(nfeProc)
                            .ComCasasDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                            .ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributariaDanfeNfe)
                            .Processar();
                        break;
                }

                // Writes the rendered report into the memory stream as PNG at a resolution of 600,
                // leaving the stream position at its end.
                relatorioDanfe.ExportToImage(ms, new ImageExportOptions { Resolution = 600, Format = ImageFormat.Png });
                // Runs before encoding; it moves the stream position, which does not affect
                // GetBuffer below.
                ImpressaoMobileSave(ms);

                return Convert.ToBase64String(ms.GetBuffer());
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace, and the caller sees a
                // null result.
                LoggerFactory.CreateLog().LogError("Erro ao gerar impressão base64", ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Salva no HD uma cópia do arquivo para controle
        /// </summary>
        /// <param name="stream"></param>
        private static void ImpressaoMobileSave(Stream stream)
        {
            // Any failure while saving the copy is swallowed, so printing never fails because of
            // it.
            try
            {
                // The copy is written only when AmbienteTeste.IsValid is true.
                if (!AmbienteTeste.IsValid)
                    return;

                // Rewinds the stream, because the export left the position at the end and
                // Image.FromStream reads from the current position.
                stream.Position = 0;
                var image = Image.FromStream(stream);
                // Uses the folder of the running executable; if it comes back null the empty
                // string makes the Logs path relative to the working directory.
                var casa = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName).ToStringEmptyWhenNull();

                var diretorio = Path.Combine(casa, "Logs", "ImpressaoMobile");
                if (!Directory.Exists(diretorio))
                    Directory.CreateDirectory(diretorio);

                // The name has day, month, year, hour and minute, so a second print in the same
                // minute overwrites the first; Image.Save(string) keeps the image's own PNG format
                // whatever the .jpeg extension.
                image.Save(string.Format("{0}\\{1:dd-MM-yyyy}_{2:HHmm}.jpeg", diretorio, DateTime.Now, DateTime.Now));
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Obter o arquivo da impressao pelo codigo do documento fiscal 
        /// </summary>
        /// <param name="empresa"></param>
        /// <param name="documentoFiscalId"></param>Id do documentofical
        /// <returns></returns>
        public Impressao ObterImpressoPorDocumentoFiscalId(Emitente empresa, string documentoFiscalId)
        {
            // The configuration is keyed by the emitter id here rather than by the user's company
            // id.
            var configuracao = _configuracaoRepositoryRead.Get(empresa.Id.ToString());
            // The `as` cast gives null both when nothing is found and when the document is not a
            // NotaFiscalEletronicaSaida.
            var nfe = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(documentoFiscalId)) as NotaFiscalEletronicaSaida;

            // A missing or non-matching document returns null instead of throwing.
            if (!nfe.IsNotNull())
                return null;

            return CriarObjetoImpressaoComBaseNoNfeProcECodigoPedido(nfe, configuracao, empresa);
        }
        #endregion
    }

}
