/*
 * Runs a WPF list screen for marketplace orders, shown without paging. The list grows in pages as
 * the user scrolls. The user can print an order report, attach an NF-e XML, generate a DAV or NF-e
 * movement for one order or bill many checked orders, cancel an order, and print a shipping label.
 * The constructor builds every command and pairs it with a predicate that checks the selected row
 * and its order status. Most async actions wrap their work in MostrarLoader/EsconderLoader and
 * report errors through ShowLastException. Generated movements are transmitted, then the screen
 * navigates to MovimentacaoSaidaListaView with parameters that identify them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Prism.Regions;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.ShopeesModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Logistica;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos.Situacoes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Infraestrutura.ViewModels;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.PedidosShopee.Reports;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;

namespace Otus.Modulo.PedidosShopee.ViewModels
{
    public class PedidoShopeeListaViewModel : ListaSemPaginacao<IEnumerable<Order>, Order, PedidoShopeeViewModel>
    {
        private readonly IShopeeApiService _ShopeeApiService;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IWService _service;

        /// <summary>
        /// Guard flag that is true while a page load runs. Both PodeCarregarMaisPedidos and
        /// CarregarMaisPedidos check it, so repeated scroll events cannot start overlapping loads.
        /// </summary>
        private bool _carregandoMaisPedidos;

        public PedidoShopeeListaViewModel(
            IShopeeApiService ShopeeApiService,
            IImpressaoRelatorioService impressaoRelatorioService,
            IImpressoraNaoFiscalService impressoraNaoFiscalService,
            IWService service)
            : base(new OpcaoPedidoShopee("Todos", "Todos"))
        {
            _ShopeeApiService = ShopeeApiService;
            _impressaoRelatorioService = impressaoRelatorioService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _service = service;

            // If adding the "Recentes" option fails, the error is shown and construction
            // continues, so the commands below are still created.
            try
            {
                Pesquisa.AdicionarOpcao(new OpcaoPedidoShopee("Recentes", "Recentes"));
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }

            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            AtualizarCommand = new DelegateCommand(Atualizar);
            // DAV and NF-e share GerarMovimentacao; the flag only changes the prompt, the
            // generation request and where navigation goes.
            GerarDavCommand = new AsyncCommand(() => GerarMovimentacao(false), PodeGerarDavNfe);
            GerarNfeCommand = new AsyncCommand(() => GerarMovimentacao(true), PodeGerarDavNfe);
            AnexarNFeCommand = new AsyncCommand(AnexarNFe, PodeAnexarNFe);
            CancelarPedidoCommand = new AsyncCommand(CancelarPedido, PodeCancelarPedido);
            ImprimirEtiquetaEnvioCommand = new AsyncCommand(ImprimirEtiqueta, PodeImprimirEtiquetaEnvio);
            FaturarSelecionadosCommand = new AsyncCommand(FaturarSelecionados, PodeFaturarSelecionados);
            SelecionarItemUtilizandoOMouseCommand = new DelegateCommand<object>(Selecionar, b => PodeSelecionarItem);
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarBarraEspaco, () => PodeSelecionarItem);
            ScrollChangedCommand = new AsyncCommand<object>(CarregarMaisPedidos, PodeCarregarMaisPedidos);
        }

        /// <summary>
        /// Returns true only for a downward scroll event that reaches the bottom, and only when the
        /// current search option reports that more pages remain.
        /// </summary>
        private bool PodeCarregarMaisPedidos(object obj)
        {
            if (_carregandoMaisPedidos)
                return false;

            if (obj is not System.Windows.Controls.ScrollChangedEventArgs args)
                return false;

            if (args.VerticalChange <= 0)
                return false;

            // Allows 1 pixel of slack. With offset 900, viewport 100 and extent 1000 the
            // difference is 0, so loading goes ahead; with offset 850 it is 50, so nothing loads.
            if (Math.Abs(args.VerticalOffset + args.ViewportHeight - args.ExtentHeight) > 1) // scroll chegou ao fim
                return false;

            return Pesquisa?.Contexto is OpcaoPedidoShopee opcao && opcao.PossuiMaisPedidos;
        }

        /// <summary>
        /// Repeats the predicate's state checks, so a call made while a load runs or when no pages
        /// remain returns at once.
        /// </summary>
        private async Task CarregarMaisPedidos(object obj)
        {
            if (Pesquisa?.Contexto is not OpcaoPedidoShopee opcao || _carregandoMaisPedidos || !opcao.PossuiMaisPedidos)
                return;

            _carregandoMaisPedidos = true;
            try
            {
                LoaderProcessoService.MostrarLoader("Buscando mais pedidos...");
                var listaBuscada = await opcao.ObterProximaPaginaAsync();

                // Builds a set of the order_sn values already listed. HashSet.Add returns false
                // for a value it already holds, so only unseen orders pass the filter, and repeats
                // inside the new page are dropped too. With A and B listed and a page of B, C, C,
                // only C is added.
                var existentes = new HashSet<string>(Itens.Data.Select(x => x.Dto.order_sn));
                var novos = listaBuscada.Where(x => existentes.Add(x.order_sn)).ToList();

                if (novos.Any())
                    Itens.Adicionar(novos);
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                // The finally block hides the loader and clears the flag even when the fetch
                // throws, so a later scroll can try again.
                LoaderProcessoService.EsconderLoader();
                _carregandoMaisPedidos = false;
            }
        }

        /// <summary>
        /// Printing the order report is allowed only for orders whose status is InvoicePending or
        /// Processed.
        /// </summary>
        private bool PodeImprimir() => Itens.IsNotNull() && Itens.SelecionadoValido && (Itens.Selecionado.Dto.OrderStatus is InvoicePending or Processed);

        private void Imprimir()
        {
            // Builds the report from the selected order on the main thread, then passes it to the
            // report printing service.
            ThreadPrincipal.Executar(async () =>
            {
                XtraReport relatorio = await new PedidoShopee(Itens.Selecionado.Dto).ObterRelatorio();
                _impressaoRelatorioService.ImprimirRelatorio(relatorio as IViewModelItemImprimirRelatorio);
            });
        }

        /// <summary>
        /// Attaching is allowed only while the order is Confirmed or InvoicePending and has no NF-e
        /// yet.
        /// </summary>
        private bool PodeAnexarNFe()
        {
            if (Itens.IsNotNull() && Itens.SelecionadoValido)
            {
                if (Itens.Selecionado.Dto.OrderStatus is Confirmed || Itens.Selecionado.Dto.OrderStatus.Is<InvoicePending>())
                    return !Itens.Selecionado.Dto.PossuiNfe;
            }

            return false;
        }
        /// <summary>
        /// Looks for the XML in three steps. First it asks the module service for a stored XML by
        /// order_sn, then it falls back to a file chosen by the user. An empty result, such as a
        /// cancelled dialog, ends quietly. XML that does not deserialize to NFeProc is rejected
        /// before upload, and the finally block hides the loader on every path, including the early
        /// return.
        /// </summary>
        private async Task AnexarNFe()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            var order = Itens.Selecionado.Dto;

            try
            {
                var xml = await _service.Canal<IShopeeModuleService, Task<string>>(service => service.ObterXmlNfe(order.order_sn));
                if (string.IsNullOrEmpty(xml))
                    xml = CarregarArquivoXmlNfe();

                if (string.IsNullOrEmpty(xml))
                    return;

                if (xml.StringXmlToObject<NFeProc>().IsNull())
                    throw new Exception("Xml não é um procNFe válido.");

                await DadosSistema.GetShopeeApiService().EnviarXmlAsync(order.order_sn, xml);
                DialogoFactory.MostrarDialogoConfirma("Concluído!", false, System.Windows.HorizontalAlignment.Center);
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Opens a WinForms file dialog limited to .xml files and returns the whole file as text. A
        /// cancelled dialog returns an empty string, which AnexarNFe treats as "stop".
        /// </summary>
        private string CarregarArquivoXmlNfe()
        {
            using var openFileDialog = new OpenFileDialog
            {
                InitialDirectory = "C:\\",
                Filter = "Arquivo procNFe (*.xml)|*.xml",
                RestoreDirectory = true
            };

            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return string.Empty;

            using var streamReader = new StreamReader(openFileDialog.OpenFile());
            return streamReader.ReadToEnd();
        }

        /// <summary>
        /// Re-runs the current search option's PesquisarCommand with the argument 1.
        /// </summary>
        private void Atualizar()
        {
            LoaderProcessoService.MostrarLoader("Buscando pedidos...");
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
            LoaderProcessoService.EsconderLoader();
        }
        public ICommand ImprimirCommand { get; set; }
        public ICommand GerarDavCommand { get; set; }
        public ICommand GerarNfeCommand { get; set; }
        public ICommand CancelarPedidoCommand { get; set; }
        public ICommand AtualizarCommand { get; set; }
        public ICommand AnexarNFeCommand { get; set; }
        public ICommand ImprimirEtiquetaEnvioCommand { get; set; }
        public ICommand FaturarSelecionadosCommand { get; set; }
        public ICommand SelecionarItemUtilizandoOMouseCommand { get; set; }

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }

        public ICommand ScrollChangedCommand { get; set; }

        /// <summary>
        /// Status rule shared by single-order generation and batch billing: Confirmed, Processed or
        /// InvoicePending.
        /// </summary>
        private static bool StatusPermiteFaturar(Order order) =>
            order.OrderStatus is Confirmed or Processed or InvoicePending;

        private bool PodeGerarDavNfe()
        {
            return Itens.IsNotNull()
                   && Itens.SelecionadoValido
                   && StatusPermiteFaturar(Itens.Selecionado.Dto);
        }

        /// <summary>
        /// Asks for confirmation with a prompt for NF-e or for DAV. It loads financial detail,
        /// requests the movement and, for an NF-e, transmits it. It then navigates: a DAV passes
        /// the whole movement under "PesquisarDav", while an NF-e passes only its Id under
        /// "Identificador".
        /// </summary>
        private async Task GerarMovimentacao(bool gerarNfe)
        {
            try
            {
                if ((gerarNfe
                    ? DialogoFactory.MostrarDialogoSimNao($"Deseja gerar a NF-e do pedido '{Itens.Selecionado.Dto.order_sn}'?")
                    : DialogoFactory.MostrarDialogoSimNao($"Deseja gerar o DAV do pedido '{Itens.Selecionado.Dto.order_sn}'?")) != MessageBoxResult.Yes)
                    return;

                LoaderProcessoService.MostrarLoader("Processando...");

                var order = Itens.Selecionado.Dto;
                MovimentacaoDto movimentacao;

                // The inner finally hides the loader once generation ends or fails, before
                // transmission and navigation. A failure still reaches the outer catch.
                try
                {
                    await CarregarDetalheFinanceiro(order);
                    movimentacao = await _service.Canal<IShopeeModuleService, Task<MovimentacaoDto>>(service =>
                        service.GerarMovimentacao(order, DadosSistema.ObterPlanoContaSaidaLocal(), DadosSistema.ObterCentroCustoSaidaLocal(), gerarNfe));
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }

                if (gerarNfe)
                    await TransmissaoNotaFiscalEletronica.Transmitir(_service, new List<MovimentacaoDto> { movimentacao });

                NavigationParameters parametros = !gerarNfe ? new NavigationParameters { { "PesquisarDav", movimentacao } } : new NavigationParameters { { "Identificador", movimentacao.Id } };

                ThreadPrincipal.Executar(() => Navegar("MovimentacaoSaidaListaView", r => { }, parametros));
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        /// <summary>
        /// Fetches escrow_detail only when the order lacks it and stores it on the order itself.
        /// Any exception is ignored, so generation goes on without it.
        /// </summary>
        private static async Task CarregarDetalheFinanceiro(Order order)
        {
            if (order.PossuiDetalheFinanceiro) return;
            try
            {
                order.escrow_detail = await DadosSistema.GetShopeeApiService().ObterDetalheFinanceiroPedidoAsync(order.order_sn);
            }
            catch
            {
                /* detalhe financeiro opcional */
            }
        }

        /// <summary>
        /// Shared by both selection commands: a valid selected row must exist.
        /// </summary>
        public bool PodeSelecionarItem => Itens.IsNotNull() && Itens.SelecionadoValido;

        /// <summary>
        /// Calls Selecionar on the current row, then reassigns it as the selected item through the
        /// same path the mouse command uses.
        /// </summary>
        private void SelecionarBarraEspaco()
        {
            Itens.Selecionado.Selecionar();
            Selecionar(Itens.Selecionado);
        }

        /// <summary>
        /// The parameter must be a PedidoShopeeViewModel; any other type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private void Selecionar(object obj)
        {
            Itens.Selecionado = (PedidoShopeeViewModel)obj;
        }

        /// <summary>
        /// Null Itens or Data yields a null list and so false. At least one row must be checked,
        /// and a single checked order with a disallowed status blocks the whole batch.
        /// </summary>
        private bool PodeFaturarSelecionados()
        {
            var selecionados = Itens?.Data?.Where(x => x.Selecionado).ToList();
            return selecionados.IsNotNull()
                   && selecionados.Any()
                   && selecionados.All(x => StatusPermiteFaturar(x.Dto));
        }

        /// <summary>
        /// Repeats the predicate's checks, then bills each checked order on its own, so one failure
        /// does not stop the rest. Successful rows are unchecked, and failures are sorted into
        /// unlinked products or other errors for one summary dialog.
        /// </summary>
        private async Task FaturarSelecionados()
        {
            try
            {
                var selecionados = Itens.Data.Where(x => x.Selecionado).ToList();
                if (!selecionados.Any() || selecionados.Any(x => !StatusPermiteFaturar(x.Dto)))
                    return;

                if (DialogoFactory.MostrarDialogoSimNao($"Deseja gerar a NF-e de {selecionados.Count} pedido(s) selecionado(s)?") != MessageBoxResult.Yes)
                    return;

                LoaderProcessoService.MostrarLoader("Faturando pedidos selecionados...");

                var naoFaturados = new List<string>();
                var produtosNaoVinculados = new List<string>();
                var outrasFalhas = new List<string>();
                var geradas = new List<MovimentacaoDto>();

                foreach (var item in selecionados)
                {
                    try
                    {
                        await CarregarDetalheFinanceiro(item.Dto);
                        var movimentacao = await _service.Canal<IShopeeModuleService, Task<MovimentacaoDto>>(service =>
                            service.GerarMovimentacao(item.Dto, DadosSistema.ObterPlanoContaSaidaLocal(), DadosSistema.ObterCentroCustoSaidaLocal(), true));

                        item.Selecionado = false;
                        geradas.Add(movimentacao);
                    }
                    catch (Exception e)
                    {
                        naoFaturados.Add(item.Dto.order_sn);
                        var mensagem = e.GetBaseException().Message;
                        // For an unlinked-products error, keeps only the message lines that start
                        // with " - ". Except skips products already collected, so each appears
                        // once. If order 1 lists X and Y and order 2 lists Y and Z, the list ends
                        // as X, Y, Z.
                        if (mensagem.StartsWith("Produtos não vinculados"))
                            produtosNaoVinculados.AddRange(mensagem.Split('\n').Where(x => x.StartsWith(" - ")).Except(produtosNaoVinculados));
                        else
                            outrasFalhas.Add($"{item.Dto.order_sn}: {mensagem}");
                    }
                }

                // Hidden here so the summary dialog is not covered. The outer finally hides it
                // again on every path.
                LoaderProcessoService.EsconderLoader();

                // With 3 orders checked, 2 billed and 1 failing with another error, the text reads
                // "2 pedido(s) faturado(s) com sucesso.", then the failed order_sn, then that
                // order's "order_sn: message" line.
                var mensagemFinal = $"{geradas.Count} pedido(s) faturado(s) com sucesso.";
                if (naoFaturados.Any())
                    mensagemFinal += $"\nPedidos não faturados: {string.Join(", ", naoFaturados)}";
                if (produtosNaoVinculados.Any())
                    mensagemFinal += $"\nProdutos não vinculados:\n{string.Join("\n", produtosNaoVinculados)}";
                if (outrasFalhas.Any())
                    mensagemFinal += $"\n{string.Join("\n", outrasFalhas)}";

                DialogoFactory.MostrarDialogoConfirma(mensagemFinal, false, System.Windows.HorizontalAlignment.Left);

                // Transmission runs after the summary and before the empty check, so it is called
                // with whatever list was generated.
                await TransmissaoNotaFiscalEletronica.Transmitir(_service, geradas);

                if (!geradas.Any())
                    return;

                // Navigation is skipped when the configuration requires an open shift for
                // financial movements and none is open.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor
                    && !DadosSistema.TurnoAberto)
                    return;

                // All generated Ids travel as one "Identificador" value joined by "|"; Ids 10 and
                // 12 become "10|12".
                var identificador = string.Join("|", geradas.Select(x => x.Id));
                ThreadPrincipal.Executar(() => Navegar("MovimentacaoSaidaListaView", r => { }, new NavigationParameters { { "Identificador", identificador } }));
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// The loader is shown before the reason dialog. The dialog returns a display name, which
        /// is matched back to its code, and no match ends without calling the API. The local
        /// order_status is set to "CANCELLED" only after the API call returns without error.
        /// </summary>
        private async Task CancelarPedido()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                var order = Itens.Selecionado.Dto;
                var opcoes = new List<string> { "OUT_OF_STOCK", "CUSTOMER_REQUEST", "COD_NOT_SUPPORTED" }.Select(x => new Opcao { Codigo = x, Nome = ObterNomeTipoCancelamento(x) }).ToList();
                var nomes = opcoes.Select(x => x.Nome).ToList();
                var retorno = DialogoFactory.MostrarDialogoComboBox<string>("Selecione o modelo:", "Modelos", nomes, "");
                var selecionado = opcoes.FirstOrDefault(x => x.Nome == retorno);
                if (selecionado == null)
                    return;

                await DadosSistema.GetShopeeApiService().CancelarPedidoShopeeAsync(order.order_sn, selecionado.Codigo, order.item_list);
                Itens.Selecionado.Dto.order_status = "CANCELLED";
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Pairs an API code with its display name. Dialog answers are matched by Nome, so the
        /// names in each list must stay distinct.
        /// </summary>
        public class Opcao
        {
            public string Codigo { get; set; }
            public string Nome { get; set; }

            public override string ToString() => Nome;
        }

        /// <summary>
        /// Uses the first package's number for both calls. The choices come from the first result's
        /// selectable document types, or an empty list when any part of the response is null. The
        /// label request also passes whether the order is Confirmed.
        /// </summary>
        private async Task ImprimirEtiqueta()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");

                var order = Itens.Selecionado.Dto;
                var consulta = await DadosSistema.GetShopeeApiService().ConsultarParametrosDocumentoEtiquetaPedidoShopeeAsync(order.order_sn, order.package_list?.FirstOrDefault()?.package_number);

                var opcoes = (consulta?.response?.result_list?.FirstOrDefault()?.selectable_shipping_document_type ?? new List<string>())
                             .Select(x => new Opcao { Codigo = x, Nome = ObterNomeTipoEtiqueta(x) })
                             .ToList();
                var nomes = opcoes.Select(x => x.Nome).ToList();
                var retorno = DialogoFactory.MostrarDialogoComboBox<string>("Selecione o modelo:", "Modelos", nomes, "");
                var selecionado = opcoes.FirstOrDefault(x => x.Nome == retorno);

                if (selecionado == null)
                    return;


                var label = await DadosSistema.GetShopeeApiService().ConsultarEtiquetaPedidoShopeeAsync(
                    order.order_sn,
                    order.package_list?.FirstOrDefault()?.package_number,
                    selecionado.Codigo,
                    order.OrderStatus is Confirmed);

                // The two checks are independent. A label path containing ".pdf" goes to PDF
                // printing, one containing ".zip" goes to ZPL printing, and a path with neither
                // prints nothing.
                if (label.Contains(".pdf"))
                    _impressoraNaoFiscalService.ImprimirPdf(label);

                if (label.Contains(".zip"))
                    _impressoraNaoFiscalService.ImprimirZpl(label);
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Maps cancellation reason codes to display names; unknown codes come back unchanged.
        /// </summary>
        public static string ObterNomeTipoCancelamento(string tipo)
        {
            return tipo switch
            {
                "OUT_OF_STOCK" => "Sem estoque",
                "CUSTOMER_REQUEST" => "Cancelamento solicitado pelo cliente",
                "COD_NOT_SUPPORTED" => "Pagamento na entrega não suportado",

                _ => tipo
            };
        }

        /// <summary>
        /// Maps shipping document type codes to display names; unknown codes come back unchanged,
        /// so they still appear in the dialog.
        /// </summary>
        public static string ObterNomeTipoEtiqueta(string tipo)
        {
            return tipo switch
            {
                "NORMAL_AIR_WAYBILL" => "Etiqueta normal",
                "THERMAL_AIR_WAYBILL" => "Etiqueta térmica",
                "NORMAL_JOB_AIR_WAYBILL" => "Etiqueta normal em lote",
                "THERMAL_JOB_AIR_WAYBILL" => "Etiqueta térmica em lote",
                "THERMAL_UNPACKAGED_LABEL" => "Etiqueta térmica sem embalagem",

                _ => tipo
            };
        }

        /// <summary>
        /// Shipping labels can be printed only for Confirmed or Processed orders.
        /// </summary>
        private bool PodeImprimirEtiquetaEnvio()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && (Itens.Selecionado.Dto.OrderStatus is Confirmed or Processed);
        }

        /// <summary>
        /// Cancelling is refused for Cancelled, Invalid, Shipped, ToConfirmReceive and Complete
        /// orders. Each test uses ?. with == true, so a missing selection, Dto or status also
        /// yields false.
        /// </summary>
        private bool PodeCancelarPedido()
        {
            return Itens.IsNotNull() && Itens.Selecionado?.Dto?.OrderStatus?.IsNot<Cancelled>() == true && Itens.Selecionado?.Dto?.OrderStatus?.IsNot<Invalid>() == true && Itens.Selecionado?.Dto?.OrderStatus?.IsNot<Shipped>() == true && Itens.Selecionado?.Dto?.OrderStatus?.IsNot<ToConfirmReceive>() == true && Itens.Selecionado?.Dto?.OrderStatus?.IsNot<Complete>() == true;
        }

        /// <summary>
        /// Releases the API service injected in the constructor.
        /// </summary>
        public override void Dispose()
        {
            _ShopeeApiService.Dispose();
        }
    }
}
