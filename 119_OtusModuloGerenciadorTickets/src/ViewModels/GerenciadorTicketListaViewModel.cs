/*
 * Drives a ticket list screen on top of ListaReferenciaAtualizar: each command is guarded by a
 * Pode* check on the selected ticket and the user's permissions, then either calls an
 * ITicketModuleService operation (cancel, use, create, emit) or works locally (printing, QR
 * export, report navigation). Service calls go through DadosSistema.GetService().Canal and return
 * a Task<TicketDto>; faults are shown with HelperException, and successful results are handed to
 * Itens.Atualizar through ThreadPrincipal.Executar. Printing builds one InformacaoImpresso, picks
 * a report layout by paper roll width and sends it to the non-fiscal printer service held in the
 * single injected field.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Data.Suporte;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Properties;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.FichaConsumo;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Ticket.Schema;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.GerenciadorTickets.Views;
using QRCoder;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Windows;
using Otus.Infraestrutura.ViewModels.Interfaces;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class GerenciadorTicketListaViewModel : ListaReferenciaAtualizar<TicketDto, GerenciadorTicketViewModel, ITicketModuleService, GerenciadorTicket>
    {
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        /// <summary>
        /// The names of the add and update form views are passed to the base class, together with
        /// the service and the active/inactive filters.
        /// </summary>
        public GerenciadorTicketListaViewModel(ISessao sessao, IWService service, IEntityAtivosFiltroTicket<TicketDto, ITicketModuleService> ativos, IEntityInativosFiltroTicket<TicketDto, ITicketModuleService> inativos, IImpressoraNaoFiscalService impressoraNaoFiscalService) : base(sessao, typeof(GerenciadorTicketFichaAdicionarView).Name, typeof(GerenciadorTicketFichaAtualizarView).Name, service, ativos, inativos)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;

            // After each search result the search context is cleared, so the next search starts
            // from an empty context.
            Pesquisa.Contexto.ResultadoEvent += ContextoOnResultadoEvent;

            CancelarCommand = new DelegateCommand(Cancelar, PodeCancelar);
            UtilizarCommand = new DelegateCommand(Utilizar, PodeUtilizar);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            ExportarQrCodeCommand = new DelegateCommand(ExportarQrCode, PodeExportarQrCode);
        }

        private void ContextoOnResultadoEvent(object sender, object o)
        {
            Pesquisa.Contexto.Limpar();
        }

        public ICommand CancelarCommand { get; set; }

        /// <summary>
        /// Every condition must hold: a valid selection, Atualizar permission on GerenciadorTicket,
        /// a ticket that is current and active, whose Situacao code is neither 2 nor 3, and whose
        /// type is Desconto. The chain short-circuits, so the Itens null check and
        /// SelecionadoValido are tested before Selecionado.Dto is read.
        /// </summary>
        private bool PodeCancelar()
        {
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   DadosSistema
                       .VerificarPermissao<GerenciadorTicket, Atualizar>() &&
                   Itens.Selecionado.Dto.IsVigente && Itens.Selecionado.Dto.Ativo && Itens.Selecionado.Dto.Situacao.Codigo != 2 &&
                   Itens.Selecionado.Dto.Situacao.Codigo != 3 && Itens.Selecionado.Dto.Tipo == TipoTicket.Desconto;
        }

        private void Cancelar()
        {
            // The call is asynchronous and the continuation is given no scheduler, so the list
            // update is routed through ThreadPrincipal.Executar; a faulted task only shows the
            // exception and leaves the list unchanged.
            DadosSistema.GetService()
                .Canal<ITicketModuleService, Task<TicketDto>>(service => service.Cancelar(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            Itens.Atualizar(task.Result);
                        });
                    }
                });
        }

        public ICommand UtilizarCommand { get; set; }

        /// <summary>
        /// Uses the same conditions as PodeCancelar.
        /// </summary>
        private bool PodeUtilizar()
        {
            return
                HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                DadosSistema
                    .VerificarPermissao<GerenciadorTicket, Atualizar>() &&
                Itens.Selecionado.Dto.IsVigente && Itens.Selecionado.Dto.Ativo && Itens.Selecionado.Dto.Situacao.Codigo != 2 && Itens.Selecionado.Dto.Situacao.Codigo != 3 && Itens.Selecionado.Dto.Tipo == TipoTicket.Desconto;
        }

        private void Utilizar()
        {
            // An invalid ticket stops here with a message, before any service call is made.
            if (!Itens.Selecionado.Dto.Valido)
            {
                DialogoFactory.MostrarDialogoConfirma("Ticket inválido", false, HorizontalAlignment.Center);
                return;
            }

            // When the ticket is not Desconto and its uses already equal or exceed its emissions,
            // for example 5 emitted and 5 used, the user must answer Yes to go on; any other
            // answer returns without calling the service.
            if (Itens.Selecionado.Dto.Tipo != TipoTicket.Desconto && Itens.Selecionado.Dto.QuantidadeEmissao <= Itens.Selecionado.Dto.QuantidadeUso)
            {
                var dialogResult = DialogoFactory.MostrarDialogoSimNao("Quantidade de uso será maior que a quantidade emitida. Continuar?", false,
                    MessageBoxResult.None, HorizontalAlignment.Center);

                if (dialogResult != MessageBoxResult.Yes)
                    return;
            }


            // Same async pattern as Cancelar, but calls Utilizar with the selected ticket's Id.
            DadosSistema.GetService()
                .Canal<ITicketModuleService, Task<TicketDto>>(service => service.Utilizar(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            Itens.Atualizar(task.Result);
                        });
                    }
                });
        }

        public ICommand VisualizarRelatorioCommand { get; set; }

        /// <summary>
        /// Requires VisualizarRelatorio permission, one of the Administrador or
        /// AdministradorIndustria roles, and SelecionarVisivel being false.
        /// </summary>
        private bool PodeVisualizar()
        {
            return DadosSistema
                       .VerificarPermissao<GerenciadorTicket, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                   SelecionarVisivel == false;
        }

        private void Visualizar()
        {
            // The window is maximized before navigation; the VoltarAction passed to the report
            // view restores it when that view invokes it.
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();

            Navegar("RelatorioFichaView",
                        navigationResult =>
                        {

                        }, new NavigationParameters
                        {
                        {"ItemModuloCreator", 169},
                        {"VoltarAction", new Action(() =>
                        {
                            HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
                        })}
                    });
        }

        public ICommand ImprimirCommand { get; set; }

        private bool PodeImprimir()
        {
            // Builds on the PodeEditar override, so Desconto tickets are excluded twice; NaoFiscal
            // tickets are also excluded and the ticket must be active.
            return PodeEditar() && Itens.Selecionado.Dto.Ativo && Itens.Selecionado.Dto.Tipo != TipoTicket.Desconto && Itens.Selecionado.Dto.Tipo != TipoTicket.NaoFiscal;
        }

        private void Imprimir()
        {
            // PromocionalFixo tickets are not printed as they are: a new ticket is created from
            // them, which needs Adicionar permission, and a null permission result stops the
            // command silently. Every other printable type is printed and then emitted.
            if (Itens.Selecionado.Dto.Tipo == TipoTicket.PromocionalFixo)
            {
                if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<GerenciadorTicket, Adicionar>() == null)
                    return;

                CriarTicketEImprimir();
                return;
            }

            ImprimirCopiaEEmitir();
        }

        private void CriarTicketEImprimir()
        {
            // The try only covers starting the service call; a failure of the call itself arrives
            // in the continuation through task.IsFaulted.
            try
            {
                DadosSistema.GetService()
                .Canal<ITicketModuleService, Task<TicketDto>>(service => service.Criar(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        // Printing uses the ticket returned by Criar, not the selected one, so the
                        // reference, QR text and validity printed belong to the newly created
                        // ticket.
                        List<InformacaoImpresso> lista = new List<InformacaoImpresso>();

                        // With Valor 0 or less the text is only the description; with a positive
                        // Valor a second line is added with "R$ " and the value formatted by
                        // FormatarCampoValor(2).
                        var valor = task.Result.Valor > 0
                            ? $"{task.Result.Descricao}\n" + $"R$ {task.Result.Valor.FormatarCampoValor(2)}"
                            : $"{task.Result.Descricao}";

                        lista.Add(new InformacaoImpresso
                        {
                            Informacao = valor,
                            Referencia = task.Result.Referencia,
                            TextoQrCode = task.Result.TextoQrCode,
                            PeriodoVigenciaInicial = task.Result.PeriodoVigenciaInicial,
                            PeriodoVigenciaFinal = task.Result.PeriodoVigenciaFinal
                        });

                        foreach (InformacaoImpresso info in lista)
                        {
                            // Only TamanhoBobina.Mm56 selects the 56/57/58 mm layout; any other
                            // roll size falls to the 79/80 mm layout. Both get the same margin,
                            // roll, company image and trade name.
                            IRelatorio documentRelatorio = DadosSistema.TamanhoBobina == TamanhoBobina.Mm56 ?
                                (IRelatorio)new RelatorioFichaConsumo56Mm57Mm58Mm(info, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, String.Empty, String.Empty, false, 0, DadosSistema.EmpresaLogada.Imagem, DadosSistema.EmpresaLogada.Fantasia) :
                                new RelatorioFichaConsumo79Mm80Mm(info, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, String.Empty, String.Empty, false, 0, DadosSistema.EmpresaLogada.Imagem, DadosSistema.EmpresaLogada.Fantasia);

                            _impressoraNaoFiscalService.Imprimir(documentRelatorio);
                        }

                        // The list is updated only after the print has been sent, and only on the
                        // main thread.
                        ThreadPrincipal.Executar(() =>
                        {
                            Itens.Atualizar(task.Result);
                        });
                    }
                });
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Prints the selected ticket as it stands and then asks the service to register an
        /// emission for it.
        /// </summary>
        private void ImprimirCopiaEEmitir()
        {
            try
            {
                List<InformacaoImpresso> lista = new List<InformacaoImpresso>();

                // Same text rule as in CriarTicketEImprimir, read from the selected ticket instead
                // of a service result.
                var valor = Itens.Selecionado.Dto.Valor > 0
                    ? $"{Itens.Selecionado.Dto.Descricao}\n" + $"R$ {Itens.Selecionado.Dto.Valor.FormatarCampoValor(2)}"
                    : $"{Itens.Selecionado.Dto.Descricao}";

                lista.Add(new InformacaoImpresso
                {
                    Informacao = valor,
                    Referencia = Itens.Selecionado.Dto.Referencia,
                    TextoQrCode = Itens.Selecionado.Dto.TextoQrCode,
                    PeriodoVigenciaInicial = Itens.Selecionado.Dto.PeriodoVigenciaInicial,
                    PeriodoVigenciaFinal = Itens.Selecionado.Dto.PeriodoVigenciaFinal
                });

                foreach (InformacaoImpresso info in lista)
                {
                    IRelatorio documentRelatorio = DadosSistema.TamanhoBobina == TamanhoBobina.Mm56 ?
                        (IRelatorio)new RelatorioFichaConsumo56Mm57Mm58Mm(info, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, String.Empty, String.Empty, false, 0, DadosSistema.EmpresaLogada.Imagem, DadosSistema.EmpresaLogada.Fantasia) :
                        new RelatorioFichaConsumo79Mm80Mm(info, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, String.Empty, String.Empty, false, 0, DadosSistema.EmpresaLogada.Imagem, DadosSistema.EmpresaLogada.Fantasia);

                    // Emitir runs right after the print is sent, within each loop pass; with the
                    // single item in the list this is one print followed by one emission call.
                    _impressoraNaoFiscalService.Imprimir(documentRelatorio);
                    Emitir();

                }
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }

        }

        /// <summary>
        /// Uses the same async and main-thread update pattern as Cancelar; it reads
        /// Itens.Selecionado when the lambda runs, so it depends on the selection at that moment.
        /// </summary>
        private void Emitir()
        {
            DadosSistema.GetService()
                .Canal<ITicketModuleService, Task<TicketDto>>(service => service.Emitir(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            Itens.Atualizar(task.Result);
                        });
                    }
                });
        }

        public ICommand ExportarQrCodeCommand { get; set; }

        /// <summary>
        /// Export is offered for active tickets whose type is none of Desconto, NaoFiscal or
        /// PromocionalFixo.
        /// </summary>
        private bool PodeExportarQrCode()
        {
            return Itens != null &&
                   Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Ativo &&
                   Itens.Selecionado.Dto.Tipo != TipoTicket.Desconto &&
                   Itens.Selecionado.Dto.Tipo != TipoTicket.NaoFiscal &&
                   Itens.Selecionado.Dto.Tipo != TipoTicket.PromocionalFixo;
        }
        private void ExportarQrCode()
        {
            try
            {
                using (var folderDialog = new FolderBrowserDialog())
                {
                    folderDialog.Description = "Selecione a pasta para salvar os arquivos do QR Code";

                    // Closing or cancelling the folder dialog returns without writing any file.
                    if (folderDialog.ShowDialog() != DialogResult.OK)
                        return;

                    string pastaSelecionada = folderDialog.SelectedPath;

                    // File names come from the ticket's Referencia, so a ticket with reference ABC
                    // gives QrCode_ABC.svg and QrCode_ABC.jpg in the chosen folder; a file of the
                    // same name is overwritten.
                    string caminhoSvg = Path.Combine(pastaSelecionada,
                        $"QrCode_{Itens.Selecionado.Dto.Referencia}.svg");

                    string caminhoJpg = Path.Combine(pastaSelecionada,
                        $"QrCode_{Itens.Selecionado.Dto.Referencia}.jpg");

                    using (var qrGenerator = new QRCodeGenerator())
                    {
                        // A single QRCodeData built from TextoQrCode with error correction level Q
                        // feeds both the SVG and the bitmap, so the two files encode the same
                        // content.
                        var qrCodeData = qrGenerator.CreateQrCode(Itens.Selecionado.Dto.TextoQrCode, QRCodeGenerator.ECCLevel.Q);

                        var qrCode = new SvgQRCode(qrCodeData);
                        // The argument 20 is the pixels-per-module size passed to QRCoder, used
                        // for both formats.
                        string svgAsString = qrCode.GetGraphic(20);

                        File.WriteAllText(caminhoSvg, svgAsString);

                        // The SVG is written first; if saving the JPEG then throws, the SVG file
                        // stays in the folder and the error is shown by the catch below.
                        using (var qrCodeImg = new QRCode(qrCodeData))
                        {
                            using (var bitmap = qrCodeImg.GetGraphic(20))
                            {
                                bitmap.Save(caminhoJpg, ImageFormat.Jpeg);
                            }
                        }

                        DialogoFactory.MostrarDialogoConfirma("QR Code exportado com sucesso!", false, HorizontalAlignment.Center);
                    }
                }
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Adds to the base rule that Desconto tickets cannot be edited; it reads
        /// Itens.Selecionado.Dto only after base.PodeEditar() has returned true.
        /// </summary>
        public override bool PodeEditar()
        {
            return base.PodeEditar() && Itens.Selecionado.Dto.Tipo != TipoTicket.Desconto;
        }
    }
}
