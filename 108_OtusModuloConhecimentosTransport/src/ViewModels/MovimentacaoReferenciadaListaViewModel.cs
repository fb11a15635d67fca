/*
 * Lists ConhecimentoTransporteEletronicoNfeDto items edited through
 * MovimentacaoReferenciadaFichaViewModel, and offers a command that imports them from a folder of
 * XML files. ImportarXml asks for a directory and reads each top-level .xml file through
 * CarregarXmlService. Each file that loads becomes a DTO, and the whole batch is published as one
 * ImportouXmlDiretorioEvent. The list itself gains no items here. A loader stays on screen on the
 * main thread while the files are read.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Forms;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ConhecimentosTransporteEletronico.Events;
using Otus.Modulo.ConhecimentosTransporteEletronico.Services;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class MovimentacaoReferenciadaListaViewModel : ListaDetalheManutencaoBase<ConhecimentoTransporteEletronicoNfeDto, MovimentacaoReferenciadaFichaViewModel>
    {
        public MovimentacaoReferenciadaListaViewModel(IEnumerable<ConhecimentoTransporteEletronicoNfeDto> dtos) : base(dtos)
        {
            ImportarXmlCommand = new DelegateCommand(ImportarXml);
        }

        private void ImportarXml()
        {
            var caixaDialogo = new FolderBrowserDialog()
            {
                Description = @"Selecione o diretório de XMLs",
                SelectedPath = @"C://"
            };

            // Cancelling the dialog or getting back an empty path ends the import before the
            // loader is shown.
            if (caixaDialogo.ShowDialog() != DialogResult.OK) { return; }

            if (string.IsNullOrEmpty(caixaDialogo.SelectedPath))
            {
                return;
            }

            // Only the chosen folder is searched; subfolders are ignored.
            var arquivos = Directory.EnumerateFiles(caixaDialogo.SelectedPath, "*.xml", SearchOption.TopDirectoryOnly);

            var dtos = new List<ConhecimentoTransporteEletronicoNfeDto>();

            try
            {
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Lendo arquivos do diretório..."));

                foreach (var arquivo in arquivos)
                {
                    var servico = new CarregarXmlService();

                    // Any exception while loading or mapping one file is swallowed, so only that
                    // file is skipped and the loop goes on.
                    try
                    {
                        var resultado = servico.Carregar(Path.Combine(caixaDialogo.SelectedPath, arquivo));

                        // A file that loads to null is skipped.
                        if (!resultado.IsNotNull())
                        {
                            continue;
                        }

                        // Duplicates within one import are matched on the digits of the Id; two
                        // files with the same Id give one DTO, taken from the first file read.
                        if (dtos.Any(x => x.ChaveAcesso.Equals(resultado.NFe.InfNFe.Id.ApenasNumeros())))
                        {
                            continue;
                        }

                        // With no Transp or no Vol, PesoTotal is zero; otherwise it is the sum of
                        // pesoB, so volumes of 10.5 and 4.5 give 15.0.
                        var listaVol = resultado.NFe.InfNFe.Transp?.Vol;

                        var nota = new ConhecimentoTransporteEletronicoNfeDto
                        {
                            ChaveAcesso = resultado.NFe.InfNFe.Id.ApenasNumeros(),
                            ValorTotalNota = resultado.NFe.InfNFe.Total.ICMSTot.vNF,
                            PesoTotal = listaVol?.Sum(x => x.pesoB) ?? decimal.Zero,
                            PinSuframa = resultado.NFe.InfNFe.Dest?.ISUF ?? string.Empty,
                            Modelo = resultado.NFe.InfNFe.Ide?.mod ?? string.Empty
                        };

                        dtos.Add(nota);
                    }
                    catch (Exception)
                    {
                    }
                }

                // The event is published only when at least one file produced a DTO.
                if (dtos.Any())
                {
                    DadosSistema.GetEventPublisher()
                        .Publish(new ImportouXmlDiretorioEvent(dtos));
                }
            }
            finally
            {
                // Runs in finally, so the loader is hidden even if enumerating the folder throws.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        public ICommand ImportarXmlCommand { get; set; }
    }
}
