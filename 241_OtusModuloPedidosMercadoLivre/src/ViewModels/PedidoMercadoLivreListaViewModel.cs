/*
 * Lists Mercado Livre orders found through one of three search endpoints, and runs order actions
 * from the current row or from checked rows: printing an order report, generating a DAV or NFe
 * through a remote module service, attaching an NFe XML to the order's pack, saving shipping
 * labels as PDF or ZPL, and batch invoicing. Report printing, single generation and batch
 * invoicing first reload the full order through ObterOrder, which enriches it with payer, billing
 * and shipment data before passing it on. The Mercado Livre API service is shared by the search
 * options and by every action, and its token callback sends the user to the authentication view.
 * Long operations show the loader while they run and use ThreadPrincipal for UI work after awaits.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.EmpresaDtos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.MercadosLivresModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.RemoteService;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos.Entregas;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos.Situacoes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.PedidosMercadoLivre.Reports;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml;
using Image = System.Drawing.Image;
using MessageBoxResult = System.Windows.MessageBoxResult;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Otus.Modulo.PedidosMercadoLivre.ViewModels
{
    /// <summary>
    /// List without paging whose rows are PedidoMercadoLivreViewModel instances wrapping Order
    /// DTOs; the "Can" predicates read the current row through Itens.Selecionado and the checked
    /// rows through each row's Selecionado flag.
    /// </summary>
    public class PedidoMercadoLivreListaViewModel : ListaSemPaginacao<IEnumerable<Order>, Order, PedidoMercadoLivreViewModel>
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IMercadoLivreApiService _mercadoLivreApiService;
        /// <summary>
        /// Remote channel used through Canal to reach IMercadoLivreModuleService and to transmit
        /// NFes; it is separate from the Mercado Livre HTTP API service above.
        /// </summary>
        private readonly IWService _service;

        public PedidoMercadoLivreListaViewModel(IMercadoLivreApiService mercadoLivreApiService, IImpressaoRelatorioService impressaoRelatorioService, IWService service) : base(new OpcaoPedidoMercadoLivre("/orders/search", "Todos"))
        {
            _mercadoLivreApiService = mercadoLivreApiService;
            _impressaoRelatorioService = impressaoRelatorioService;
            _service = service;
            // If setting up the options fails, the error is shown but the commands below are still
            // created, because they sit outside this try.
            try
            {
                Pesquisa.AdicionarOpcao(new OpcaoPedidoMercadoLivre("/orders/search/recent", "Recentes"));
                Pesquisa.AdicionarOpcao(new OpcaoPedidoMercadoLivre("/orders/search/archived", "Arquivados"));

                // OfType limits the loop to Mercado Livre options, so each one gets the shared API
                // service and the callback that opens authentication when the token is rejected.
                foreach (var opcao in Pesquisa.Opcoes.OfType<OpcaoPedidoMercadoLivre>())
                {
                    opcao.SetarMercadoLivreApiService(_mercadoLivreApiService);
                    opcao.SetarTokenInvalidoAction(NavegarMercadoLivreModulo);
                }
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }

            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            AnexarNFeCommand = new AsyncCommand(AnexarNFe, PodeAnexarNFe);
            AtualizarCommand = new DelegateCommand(Atualizar);
            GerarDavCommand = new AsyncCommand(() => GerarMovimentacao(false), PodeGerarDavNfe, false);
            GerarNfeCommand = new AsyncCommand(() => GerarMovimentacao(true), PodeGerarDavNfe, false);
            ImprimirEtiquetaEnvioCommand = new AsyncCommand(ImprimirEtiqueta, PodeImprimirEtiquetaEnvio, false);
            FaturarSelecionadosCommand = new AsyncCommand(FaturarSelecionados, PodeFaturarSelecionados, false);
            // The mouse command receives the clicked row as its parameter; the space-bar command
            // works on the current row instead.
            SelecionarItemUtilizandoOMouseCommand = new DelegateCommand<object>(Selecionar, b => PodeSelecionarItem);
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarBarraEspaco, () => PodeSelecionarItem);
        }

        /// <summary>
        /// Asks the user to confirm the authentication message, then navigates the region to the
        /// Mercado Livre view with a new Guid as "ID" on every call, so no two requests carry the
        /// same ID.
        /// </summary>
        private void NavegarMercadoLivreModulo()
        {
            DialogoFactory.MostrarDialogoConfirma("É necessário autenticar o usuário através da API do Mercado Livre.");

            NavigationService.Region.RequestNavigate("MercadoLivreView", result => { }, new NavigationParameters { { "ID", Guid.NewGuid().ToString() } });
        }

        //-----

        public ICommand ImprimirCommand { get; set; }

        private bool PodeImprimir() => Itens.IsNotNull() && Itens.SelecionadoValido;
        private async void Imprimir()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            // ObterOrder handles its own errors and falls back to the list DTO, so task.Result
            // here always has an order, even when the API call failed; the loader is hidden before
            // the report is built.
            await ObterOrder(Itens.Selecionado.Dto).ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();
                ThreadPrincipal.Executar(async () =>
                {
                    var relatorio = new Reports.PedidoMercadoLivre(task.Result);

                    _impressaoRelatorioService.ImprimirRelatorio(await relatorio.ObterRelatorio() as IViewModelItemImprimirRelatorio);
                });
            });
        }

        //-----

        public ICommand GerarDavCommand { get; set; }
        public ICommand GerarNfeCommand { get; set; }

        /// <summary>
        /// Asks for confirmation, with different wording for NFe and DAV, reloads the order, and
        /// has the module service create the outgoing movement with the local outgoing
        /// chart-of-accounts entry and cost center. For an NFe it transmits the note, then opens
        /// the outgoing movement list on the main thread.
        /// </summary>
        private async Task GerarMovimentacao(bool gerarNfe)
        {
            try
            {
                if ((gerarNfe ? DialogoFactory.MostrarDialogoSimNao($"Deseja gerar a NFe do pedido '{Itens.Selecionado.Dto.id}'?") : DialogoFactory.MostrarDialogoSimNao($"Deseja gerar o DAV do pedido '{Itens.Selecionado.Dto.id}'?")) != MessageBoxResult.Yes)
                    return;

                LoaderProcessoService.MostrarLoader("Processando...");
                MovimentacaoDto movimentacao;
                try
                {
                    var order = await ObterOrder(Itens.Selecionado.Dto);
                    movimentacao = await _service.Canal<IMercadoLivreModuleService, Task<MovimentacaoDto>>(service => service.GerarMovimentacao(order, DadosSistema.ObterPlanoContaSaidaLocal(), DadosSistema.ObterCentroCustoSaidaLocal(), gerarNfe));
                }
                finally
                {
                    // The finally clause hides the loader even when the remote call throws; the
                    // outer catch then shows the error, and nothing is transmitted or opened.
                    LoaderProcessoService.EsconderLoader();
                }

                if (gerarNfe)
                    await TransmissaoNotaFiscalEletronica.Transmitir(_service, new List<MovimentacaoDto>() { movimentacao });

                // An NFe opens the list filtered by the movement Id under "Identificador", while a
                // DAV passes the whole DTO under "PesquisarDav".
                var parametros = gerarNfe
                    ? new NavigationParameters { { "Identificador", movimentacao.Id } }
                    : new NavigationParameters { { "PesquisarDav", movimentacao } };

                ThreadPrincipal.Executar(() => Navegar("MovimentacaoSaidaListaView", r => { }, parametros));
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Starts from the list DTO and replaces it with GET /orders/{id}, then fills in phone,
        /// billing and shipment data in that order. Any exception is logged and whatever result
        /// holds is returned, so a failed GET gives back the original DTO. A throw outside a
        /// filler's own handler skips the remaining fillers but still returns the fetched order.
        /// </summary>
        private async Task<Order> ObterOrder(Order order)
        {
            var result = order;
            try
            {
                result = await _mercadoLivreApiService.GetUnprotectedAsync<Order>($"/orders/{order.id}");

                await PreencherTelefoneComprador(result);
                await PreencherEnderecoComprador(result);
                await PreencherEnderecoEntrega(result);
            }
            catch (Exception exception)
            {
                LoggerFactory.CreateLog().LogError($"GET /orders/{order.id}", exception);
            }

            return result;
        }

        private async Task PreencherEnderecoComprador(Order order)
        {
            try
            {
                var buyer = await _mercadoLivreApiService.GetUnprotectedAsync<Buyer>($"/orders/{order.id}/billing_info");
                // A null response or a missing billing_info becomes an empty BillingInfo, so later
                // readers never see null here.
                order.buyer.billing_info = buyer?.billing_info ?? new BillingInfo();
            }
            catch (Exception exception)
            {
                LoggerFactory.CreateLog().LogError($"GET /orders/{order.id}/billing_info", exception);
            }
        }

        private async Task PreencherEnderecoEntrega(Order order)
        {
            // Orders with no shipping or an empty shipping id are left untouched; a failed or null
            // shipment lookup also leaves shipping_detail as it was.
            if (string.IsNullOrEmpty(order.shipping?.id))
                return;

            try
            {
                var shipping = await GetShipmentDetails(order);

                if (shipping.IsNotNull())
                    order.shipping.shipping_detail = shipping;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only the first approved payment is queried, and through Mercado Pago rather than the
        /// orders API. Its payer is copied onto every payment of the order: with payments A
        /// (rejected) and B (approved), the payer from /payments/B is written to both A and B. If
        /// there is no approved payment, nothing changes.
        /// </summary>
        private async Task PreencherTelefoneComprador(Order order)
        {
            var orderPayment = order.payments.FirstOrDefault(payment => payment.Approved);
            if (orderPayment is null)
                return;

            try
            {
                var payment = await _mercadoLivreApiService.GetFromMercadoPagoAsync<Payment>($"/payments/{orderPayment.id}");
                if (payment.IsNotNull())
                {
                    foreach (var paymentAlteracao in order.payments)
                        paymentAlteracao.payer = payment.payer;
                    return;
                }
            }
            catch (Exception exception)
            {
                LoggerFactory.CreateLog().LogError($"GET /payments/{orderPayment.id}", exception);
            }
        }

        private async Task<ShippingDetail> GetShipmentDetails(Order order)
        {
            return await _mercadoLivreApiService.GetUnprotectedAsync<ShippingDetail>("/shipments/" + order.shipping.id);
        }

        //-----

        public ICommand AnexarNFeCommand { get; set; }

        /// <summary>
        /// Attaching is always enabled; the handler reads the current row directly.
        /// </summary>
        private bool PodeAnexarNFe() => true;
        /// <summary>
        /// First asks the module service for the stored XML of the order; if that is empty, the
        /// user picks a file, and cancelling ends the method with only the loader hidden. The XML
        /// must parse as NFeProc. It is posted to the pack, or to the order id when pack_id is
        /// null, with a file name built from the digits of infNFe Id, so an Id "NFe123" becomes
        /// "123-procNFe.xml".
        /// </summary>
        private async Task AnexarNFe()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            var order = Itens.Selecionado.Dto;
            try
            {
                var xml = await _service.Canal<IMercadoLivreModuleService, Task<string>>(service => service.ObterXmlNfe(order.id));

                if (string.IsNullOrEmpty(xml)) xml = CarregarArquivoXmlNfe();
                if (string.IsNullOrEmpty(xml)) return;

                var procNFe = xml.StringXmlToObject<NFeProc>();
                if (procNFe.IsNull()) throw new Exception("Xml não é um procNFe válido.");

                await _mercadoLivreApiService.PostXmlAsync($"/packs/{order.pack_id ?? order.id}/fiscal_documents", xml, $"{procNFe.NFe.InfNFe.Id.ApenasNumeros()}-procNFe.xml");
                DialogoFactory.MostrarDialogoConfirma("Concluído!");
            }
            catch (Exception exception)
            {
                // A message containing "Conflict" means a document already exists for the pack;
                // that case goes to the replace prompt instead of the error display.
                if (exception.Message.Contains("Conflict"))
                    TratarConflitoXml(order);
                else
                    exception.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Returns an empty string when the dialog is cancelled, which AnexarNFe takes as a signal
        /// to stop.
        /// </summary>
        private string CarregarArquivoXmlNfe()
        {
            using var openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = @"C:\";
            openFileDialog.Filter = @"Arquivo procNFe (*.xml)|*.xml";
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() != DialogResult.OK) return string.Empty;
            using var stream = new StreamReader(openFileDialog.OpenFile());
            return stream.ReadToEnd();
        }

        /// <summary>
        /// On confirmation, deletes the fiscal documents of the same pack or order id and runs
        /// AnexarNFe again from the start, which fetches or asks for the XML again.
        /// </summary>
        private async void TratarConflitoXml(Order order)
        {
            try
            {
                if (DialogoFactory.MostrarDialogoSimNao("Já foi enviada uma NF-e para este pedido. Deseja excluir a NF-e atual e enviar novamente?") != MessageBoxResult.Yes)
                    return;

                await _mercadoLivreApiService.DeleteAsync($"/packs/{order.pack_id ?? order.id}/fiscal_documents");

                await AnexarNFe();
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
        }
        //-----

        public ICommand AtualizarCommand { get; set; }

        private void Atualizar()
        {
            // Reruns the current search context's search command with 1 as the command parameter.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        //-----

        public ICommand ImprimirEtiquetaEnvioCommand { get; set; }

        /// <summary>
        /// Only the exact combo values "PDF" and "ZPL" lead to a download; any other result,
        /// including cancel, shows the cancellation message.
        /// </summary>
        private async Task ImprimirEtiqueta()
        {
            var modelos = new List<string> { "PDF", "ZPL" };
            switch (DialogoFactory.MostrarDialogoComboBox("Selecione o modelo:", "Modelos", modelos, "", true))
            {
                case "PDF":
                    await ImprimirEtiquetaEnvioPDF();
                    break;
                case "ZPL":
                    await ImprimirEtiquetaEnvioZPL();
                    break;
                default:
                    DialogoFactory.MostrarDialogoConfirma("Cancelada impressao da etiqueta");
                    break;
            }
        }

        /// <summary>
        /// Asks the labels endpoint for the PDF of the order's shipment and, on success, writes it
        /// to Impressos/&lt;company CpfCnpj&gt;/Etiqueta_Mercado_Livre under the executable's
        /// folder. It overwrites the fixed name Etiqueta.pdf each time and opens it through
        /// DormirSync with 2000. A faulted download shows a message and hides the loader.
        /// </summary>
        private async Task ImprimirEtiquetaEnvioPDF()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            var order = Itens.Selecionado.Dto;

            var parametros = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("shipment_ids", order.shipping.id),
                new KeyValuePair<string, string>("savePdf", "Y")
            };

            await _mercadoLivreApiService.GetEtiquetaAsync("/shipment_labels", parametros, NavegarMercadoLivreModulo)
                .ContinueWith(async task =>
            {
                if (task.IsFaulted)
                {
                    DialogoFactory.MostrarDialogoConfirma("Etiqueta não disponibilizada pelo mercado livre");
                    LoaderProcessoService.EsconderLoader();
                }
                else
                {
                    var pastaImpressosEmitente = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Impressos", DadosSistema.EmpresaLogada.CpfCnpj, "Etiqueta_Mercado_Livre");
                    if (!Directory.Exists(pastaImpressosEmitente)) Directory.CreateDirectory(pastaImpressosEmitente);

                    var nomeArquivo = Path.Combine(pastaImpressosEmitente, "Etiqueta.pdf");
                    using (var file = File.Create(nomeArquivo))
                    {
                        await task.Result.CopyToAsync(file).ContinueWith(_ => DormirSync(2000, () =>
                        {
                            Process.Start(nomeArquivo);
                            LoaderProcessoService.EsconderLoader();
                        }));
                    }
                }
            });
        }

        /// <summary>
        /// Requests the label as zpl2, receives a zip archive, extracts it into the same
        /// per-company label folder, reads the label text and renders it to PNG and PDF. Any error
        /// while extracting or rendering is shown as a message, and the finally clause hides the
        /// loader either way.
        /// </summary>
        private async Task ImprimirEtiquetaEnvioZPL()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            var order = Itens.Selecionado.Dto;

            var parametros = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("shipment_ids", order.shipping.id),
                new KeyValuePair<string, string>("response_type", "zpl2")
            };

            await _mercadoLivreApiService.GetEtiquetaAsync("/shipment_labels", parametros, NavegarMercadoLivreModulo)
                .ContinueWith(async task =>
                {
                    if (task.IsFaulted)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Etiqueta não disponibilizada pelo mercado livre");
                        LoaderProcessoService.EsconderLoader();
                        return;
                    }

                    try
                    {
                        var content = task.Result;
                        var currentDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                        var pastaImpressosEmitente = Path.Combine(currentDirectory, "Impressos", DadosSistema.EmpresaLogada.CpfCnpj, "Etiqueta_Mercado_Livre");
                        // CreateDirectory does nothing when the folder already exists, so no
                        // existence check is needed.
                        Directory.CreateDirectory(pastaImpressosEmitente);

                        using (var ms = new MemoryStream())
                        {
                            await content.CopyToAsync(ms);
                            // Copying leaves the memory stream at its end, so it is rewound before
                            // the archive reads it.
                            ms.Position = 0;
                            using (var archive = new ZipArchive(ms, ZipArchiveMode.Read))
                            {
                                // A trailing separator makes the prefix test exact: with folder
                                // "...\Etiqueta_Mercado_Livre\", an entry resolving to
                                // "...\Etiqueta_Mercado_LivreX\a.txt" fails StartsWith and is
                                // rejected.
                                var pastaDestino = Path.GetFullPath(pastaImpressosEmitente);
                                if (!pastaDestino.EndsWith(Path.DirectorySeparatorChar.ToString()))
                                    pastaDestino += Path.DirectorySeparatorChar;

                                foreach (var entry in archive.Entries)
                                {
                                    // Each entry's full path is resolved before the check, so
                                    // names containing ".." are judged by where they end up, and
                                    // any entry landing outside the folder aborts with
                                    // InvalidDataException.
                                    var destinationPath = Path.GetFullPath(Path.Combine(pastaImpressosEmitente, entry.FullName));
                                    if (!destinationPath.StartsWith(pastaDestino, StringComparison.OrdinalIgnoreCase))
                                        throw new InvalidDataException($"Caminho inválido no arquivo da etiqueta: {entry.FullName}");

                                    using (Stream entryStream = entry.Open())
                                    using (FileStream fileStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write))
                                    {
                                        await entryStream.CopyToAsync(fileStream);
                                    }
                                }
                            }
                        }

                        // The archive must contain a file named "Etiqueta de envio.txt"; otherwise
                        // ReadAllText throws and the catch below reports it.
                        var zpl = File.ReadAllText(pastaImpressosEmitente + @"\Etiqueta de envio.txt");

                        await GerarEtiquetaFormatos(zpl, pastaImpressosEmitente);

                        DialogoFactory.MostrarDialogoConfirma($"Etiqueta salva em: {pastaImpressosEmitente}");
                    }
                    catch (Exception ex)
                    {
                        DialogoFactory.MostrarDialogoConfirma($"Erro ao salvar etiqueta: {ex.Message}");
                    }
                    finally
                    {
                        LoaderProcessoService.EsconderLoader();
                    }
                });
        }
        /// <summary>
        /// Posts the ZPL text to an external label rendering service, asking for a PNG.
        /// EnsureSuccessStatusCode throws on a non-success status before any file is written. On
        /// success it saves Etiqueta.zpl and Etiqueta.png, places the image stretched over a single
        /// full-page detail band of a zero-margin custom-size report, exports that to Etiqueta.pdf
        /// and opens it.
        /// </summary>
        private async Task GerarEtiquetaFormatos(string zpl, string pastaImpressoEmitente)
        {
            string url = "http://api.labelary.com/v1/printers/8dpmm/labels/4x6/0/";
            string nomeBase = Path.Combine(pastaImpressoEmitente, "Etiqueta");

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("image/png"));

                var data = new StringContent(zpl);
                data.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                var response = await client.PostAsync(url, data);
                response.EnsureSuccessStatusCode();

                byte[] imgBytes = await response.Content.ReadAsByteArrayAsync();

                File.WriteAllText(nomeBase + ".zpl", zpl);
                File.WriteAllBytes(nomeBase + ".png", imgBytes);

                using (var ms = new MemoryStream(imgBytes))
                {
                    var img = Image.FromStream(ms);
                    var report = new DevExpress.XtraReports.UI.XtraReport
                    {
                        PaperKind = System.Drawing.Printing.PaperKind.Custom,
                        PageWidth = 394,
                        PageHeight = 591,
                        Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0)
                    };

                    var detail = new DevExpress.XtraReports.UI.DetailBand
                    {
                        HeightF = report.PageHeight
                    };

                    var pic = new DevExpress.XtraReports.UI.XRPictureBox
                    {
                        Image = img,
                        Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage,
                        WidthF = report.PageWidth,
                        HeightF = report.PageHeight
                    };

                    detail.Controls.Add(pic);
                    report.Bands.Add(detail);

                    var pdfPath = nomeBase + ".pdf";
                    report.ExportToPdf(pdfPath);
                    Process.Start(pdfPath);
                }
            }
        }

        /// <summary>
        /// Enabled only when the current order has a status that is neither Cancelled nor Invalid;
        /// a null status makes the comparison null == true, which is false, so the command stays
        /// disabled.
        /// </summary>
        private bool PodeImprimirEtiquetaEnvio() => Itens.IsNotNull() && Itens.Selecionado?.Dto?.OrderStatus?.IsNot<Cancelled>() == true && Itens.Selecionado?.Dto?.OrderStatus?.IsNot<Invalid>() == true;

        //-----

        public ICommand FaturarSelecionadosCommand { get; set; }

        /// <summary>
        /// Requires at least one checked row, and all of them Paid: with three checked rows of
        /// which one is not Paid, the command is disabled.
        /// </summary>
        private bool PodeFaturarSelecionados()
        {
            var itensSelecionados = Itens?.Data?.Where(x => x.Selecionado)?.ToList();
            return itensSelecionados.IsNotNull()
                   && itensSelecionados.Any()
                   && itensSelecionados.All(x => StatusPermiteFaturar(x.Dto));
        }

        /// <summary>
        /// Only the Paid status allows invoicing, both for single DAV/NFe generation and for the
        /// batch.
        /// </summary>
        private static bool StatusPermiteFaturar(Order order) => order.OrderStatus is Paid;

        /// <summary>
        /// Checks the selection again, confirms, then invoices the checked orders one by one,
        /// reloading each order and generating an NFe movement. A failure is recorded and does not
        /// stop the loop. Each success unchecks its row, so running again only retries the failed
        /// orders. A summary is shown, every generated note is transmitted, and the outgoing list
        /// opens filtered by the new movement ids.
        /// </summary>
        private async Task FaturarSelecionados()
        {
            try
            {
                var itensSelecionados = Itens.Data.Where(x => x.Selecionado).ToList();
                if (!itensSelecionados.Any() || itensSelecionados.Any(x => !StatusPermiteFaturar(x.Dto)))
                    return;

                if (DialogoFactory.MostrarDialogoSimNao($"Deseja gerar a NFe de {itensSelecionados.Count} pedido(s) selecionado(s)?") != MessageBoxResult.Yes)
                    return;

                LoaderProcessoService.MostrarLoader("Faturando pedidos selecionados...");

                var naoFaturados = new List<string>();
                var produtosNaoVinculados = new List<string>();
                var outrasFalhas = new List<string>();
                var geradas = new List<MovimentacaoDto>();

                foreach (var item in itensSelecionados)
                {
                    try
                    {
                        var order = await ObterOrder(item.Dto);
                        var movimentacao = await _service.Canal<IMercadoLivreModuleService, Task<MovimentacaoDto>>(service => service.GerarMovimentacao(order, DadosSistema.ObterPlanoContaSaidaLocal(), DadosSistema.ObterCentroCustoSaidaLocal(), true));
                        item.Selecionado = false;
                        geradas.Add(movimentacao);
                    }
                    catch (Exception exception)
                    {
                        naoFaturados.Add(item.Dto.id);
                        var message = exception.GetBaseException().Message;

                        if (message.StartsWith("Produtos não vinculados"))
                        {
                            // Collects only the " - " lines of a product-not-linked message;
                            // Except drops products already listed, so orders listing A, B and
                            // then B, C give A, B, C.
                            produtosNaoVinculados.AddRange(message.Split('\n').Where(x => x.StartsWith(" - ")).Except(produtosNaoVinculados));
                        }
                        else
                        {
                            outrasFalhas.Add($"{item.Dto.id}: {message}");
                        }
                    }
                }

                LoaderProcessoService.EsconderLoader();

                var msgConfirmacao = $"{geradas.Count} pedido(s) faturado(s) com sucesso.";
                if (naoFaturados.Any())
                    msgConfirmacao += $"\nPedidos não faturados: {string.Join(", ", naoFaturados)}";
                if (produtosNaoVinculados.Any())
                    msgConfirmacao += $"\nProdutos não vinculados:\n{string.Join("\n", produtosNaoVinculados)}";
                if (outrasFalhas.Any())
                    msgConfirmacao += $"\n{string.Join("\n", outrasFalhas)}";

                DialogoFactory.MostrarDialogoConfirma(msgConfirmacao, false, HorizontalAlignment.Left);

                await TransmissaoNotaFiscalEletronica.Transmitir(_service, geradas);

                // Navigation is skipped when nothing was generated, or when the configuration
                // requires an open shift and none is open; && binds tighter than ||, so the shift
                // test only applies when there are results.
                if (!geradas.Any() || DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto)
                    return;

                // Ids are joined with "|", so movements 10 and 11 become "10|11" under
                // "Identificador".
                var identificador = string.Join("|", geradas.Select(x => x.Id));

                ThreadPrincipal.Executar(()
                    => Navegar("MovimentacaoSaidaListaView", r => { }, new NavigationParameters { { "Identificador", identificador } }));
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
            finally
            {
                // Hides the loader again so it also closes when an exception skips the earlier
                // hide.
                LoaderProcessoService.EsconderLoader();
            }
        }

        public ICommand SelecionarItemUtilizandoOMouseCommand { get; set; }
        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }
        /// <summary>
        /// Both selection commands are enabled only while a valid current row exists.
        /// </summary>
        public bool PodeSelecionarItem => Itens.IsNotNull() && Itens.SelecionadoValido;

        /// <summary>
        /// Calls Selecionar on the current row, then sets it again as the current row through the
        /// shared handler.
        /// </summary>
        private void SelecionarBarraEspaco()
        {
            Itens.Selecionado.Selecionar();
            Selecionar(Itens.Selecionado);
        }

        /// <summary>
        /// The parameter must be a PedidoMercadoLivreViewModel; any other object throws
        /// InvalidCastException.
        /// </summary>
        private void Selecionar(object obj) => Itens.Selecionado = (PedidoMercadoLivreViewModel)obj;

        //-----

        private bool PodeGerarDavNfe() => Itens.IsNotNull() && Itens.SelecionadoValido && StatusPermiteFaturar(Itens.Selecionado.Dto);

        /// <summary>
        /// Disposes the Mercado Livre API service that the search options also use.
        /// </summary>
        public override void Dispose() => _mercadoLivreApiService.Dispose();
    }
}
