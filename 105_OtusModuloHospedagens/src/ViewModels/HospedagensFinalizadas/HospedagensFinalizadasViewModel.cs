/*
 * Backs a view over a collection of HospedagemDto. Itens holds the rows, and a date-range search
 * replaces them with service results whose attachments are loaded one stay at a time. The grid
 * reports its selection through ItensSelecionadosCommand into _itemSelecionado. That selection
 * enables printing and attachment viewing and decides which stay they act on: the first
 * HospedagemDto in it. Printing picks one of two report layouts from configuration, and attachment
 * viewing reloads images and files before navigating through the injected delegate.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Hospedagens.Reports;
using Prism.Events;
using Prism.Regions;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.LeitorCartao.Converter;
using MelriRa.Infrastructure.Crosscutting.LeitorCartao.Models;
using System.Windows.Input;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using MelriRa.Infrastructure.Crosscutting.Mapper;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace Otus.Modulo.Hospedagens.ViewModels.HospedagensFinalizadas
{
    public class HospedagensFinalizadasViewModel : ViewModelDtoBase<IEnumerable<HospedagemDto>>, IViewModelPrincipal
    {
        /// <summary>
        /// Last selection reported by the grid, held as a non-generic collection. The can-execute
        /// predicates check it, and Imprimir and Anexos act on its first HospedagemDto.
        /// </summary>
        private ICollection _itemSelecionado;
        /// <summary>
        /// Navigation callback taking a view name, a completion callback and parameters; used by
        /// Anexos and passed on by CriarFormulario.
        /// </summary>
        private readonly Action<string, Action<NavigationResult>, NavigationParameters> _navegar;

        /// <summary>
        /// Leaves the navigation delegate, the commands and Itens unassigned; only the other
        /// constructor wires them.
        /// </summary>
        public HospedagensFinalizadasViewModel()
        {
        }

        public HospedagensFinalizadasViewModel(IEnumerable<HospedagemDto> hospedagens,
            Action<string, Action<NavigationResult>, NavigationParameters> navegar) : base(hospedagens)
        {
            _navegar = navegar;
            Itens = hospedagens;

            // Inicia com o primeiro item selecionado
            ObterItensSelecionados(new List<HospedagemDto>() { Itens.FirstOrDefault() });

            // With an empty input, the initial selection holds one null entry, so Count is 1. In
            // that case Itens.Any() is what makes both predicates return false.
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            ItensSelecionadosCommand = new DelegateCommand<object>(ObterItensSelecionados);
            ExibirAnexosCommand = new AsyncCommand(Anexos, PodeAbrirAnexos);
            PesquisarHospedagensCommand = new AsyncCommand(PesquisarHospedagens, true);
        }

        public DateTime DataInicialPesquisa
        {
            get { return GetProperty(() => DataInicialPesquisa); }
            set { SetProperty(() => DataInicialPesquisa, value); }
        }
        public DateTime DataFinalPesquisa
        {
            get { return GetProperty(() => DataFinalPesquisa); }
            set { SetProperty(() => DataFinalPesquisa, value); }
        }

        /// <summary>
        /// The start bound drops its time part through Date, and the end bound goes through
        /// ToFinalDia. Each returned stay then costs two more awaited calls, so N stays take 2N+1
        /// service round trips.
        /// </summary>
        public async Task PesquisarHospedagens()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando hospedagens finalizadas");

                IWService service = DadosSistema.GetService();
                var retorno = await service.Canal<IHospedagemModuleService, Task<IEnumerable<HospedagemDto>>>(x => x.ObterHospedagensFinalizadas(DataInicialPesquisa.Date, DataFinalPesquisa.ToFinalDia()));

                List<HospedagemDto> hospedagensAnexosPreenchidos = new List<HospedagemDto>();

                foreach (var hospedagemDto in retorno)
                {
                    var arquivos = await service.Canal<IHospedagemModuleService, Task<IEnumerable<AnexoHospedagemDto>>>(x => x.ObterArquivos(hospedagemDto.Id));
                    var imagens = await service.Canal<IHospedagemModuleService, Task<IEnumerable<AnexoHospedagemDto>>>(x => x.ObterImagens(hospedagemDto.Id));

                    // Anexos is assigned only when a stay has at least one image or file. Union
                    // puts images before files and drops duplicates by equality, e.g. 2 images and
                    // 1 file give 3 entries.
                    if (arquivos.Any() || imagens.Any())
                        hospedagemDto.Anexos = imagens.Union(arquivos).ToListEmptyWhenNull();

                    hospedagensAnexosPreenchidos.Add(hospedagemDto);
                }

                // Itens is replaced only after every stay is processed, so a failure partway
                // through leaves the previous list bound.
                Itens = hospedagensAnexosPreenchidos;
            }
            catch (Exception ex)
            {
                // The error is written to the console and rethrown to the awaiting command;
                // finally still hides the loader.
                Console.WriteLine(ex);
                throw;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        public Lista<ImagemViewModel> Imagens
        {
            get { return GetProperty(() => Imagens); }
            set { SetProperty(() => Imagens, value); }
        }
        public Lista<ArquivoViewModel> Arquivos
        {
            get { return GetProperty(() => Arquivos); }
            set { SetProperty(() => Arquivos, value); }
        }
        public bool PodeImprimir()
        {
            return _itemSelecionado.IsNotNull() && _itemSelecionado.IsNot<HospedagemDtoNull>() && _itemSelecionado.Count > 0 && Itens.Any();
        }
        public bool PodeAbrirAnexos()
        {
            return _itemSelecionado.IsNotNull() && _itemSelecionado.IsNot<HospedagemDtoNull>() && _itemSelecionado.Count > 0 && Itens.Any();
        }
        public IEnumerable<HospedagemDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Exibir a view de anexos em uma tela auxilar.
        /// </summary>
        private async Task Anexos()
        {
            try
            {
                // Images and files are fetched again from the service for the first selected
                // HospedagemDto instead of read from its Anexos.
                var imagens =
               await
                   DadosSistema.GetService()
                       .Canal<IHospedagemModuleService, Task<IEnumerable<AnexoHospedagemDto>>>(
                           service =>
                               service.ObterImagens(_itemSelecionado.OfType<HospedagemDto>().FirstOrDefault().Id));

                var retorno = await
                    DadosSistema.GetService()
                        .Canal<IHospedagemModuleService, Task<IEnumerable<AnexoHospedagemDto>>>(
                            service =>
                                service.ObterArquivos(_itemSelecionado.OfType<HospedagemDto>().FirstOrDefault().Id));

                // New Lista instances are assigned through SetProperty before their Itens are
                // passed as navigation parameters.
                Imagens = new Lista<ImagemViewModel>();

                foreach (var img in imagens)
                {
                    // Image bytes become a BitmapSource, and the creation date is formatted with
                    // the DataHoraBr pattern.
                    var imagem = new ImagemViewModel(img.Image.ToBitmapSource(), img.FileName,
                        HelperDate.FormatarData(img.DataCriacao, FormatoData.DataHoraBr));
                    Imagens.Adicionar(imagem);
                }

                Arquivos = new Lista<ArquivoViewModel>();

                foreach (var arq in retorno)
                {
                    var arquivo = new ArquivoViewModel(arq.Arquivo, arq.FileName, arq.NomeArquivo,
                        HelperDate.FormatarData(arq.DataCriacao, FormatoData.DataHoraBr));
                    Arquivos.Adicionar(arquivo);
                }

                var navigationParameters = new NavigationParameters
                {
                    {"ItemModuloCreator", 143},
                    {"Imagens", Imagens.Itens},
                    {"Arquivos", Arquivos.Itens},
                };
                // The completion callback ignores the navigation result.
                _navegar("VisualizarAnexoFichaView", navigationResult => { }, navigationParameters);
            }
            catch (Exception erro)
            {
                // Any failure while loading or navigating is shown in a dialog with the exception
                // message instead of propagating.
                DialogoFactory.MostrarDialogoConfirma(erro.Message);
            }
        }

        public void ObterItensSelecionados(object obj)
        {
            // A null argument is stored as null; a value that is not an ICollection throws
            // InvalidCastException.
            _itemSelecionado = (ICollection)obj;
        }

        private void Imprimir()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo resumo da hospedagem...");

                // The configuration flag selects the 40-column report; otherwise the standard
                // layout is used. Both are built from the first selected HospedagemDto.
                if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                {
                    var reportHospedagens = new ResumoHospedagem40Colunas(_itemSelecionado.OfType<HospedagemDto>().FirstOrDefault());

                    // ShowPreviewDialog opens a modal preview. Returning here still runs finally,
                    // so the loader is hidden on both paths.
                    reportHospedagens.Processar().ShowPreviewDialog();
                    return;
                }

                var reportView = new ResumoHospedagem(_itemSelecionado.OfType<HospedagemDto>().FirstOrDefault());

                reportView.Processar().ShowPreviewDialog();
            }
            catch (Exception erro)
            {
                DialogoFactory.MostrarDialogoConfirma(erro.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        public ICommand ImprimirCommand { get; set; }
        public ICommand ItensSelecionadosCommand { get; set; }
        public ICommand ExibirAnexosCommand { get; set; }
        public ICommand PesquisarHospedagensCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            DataInicialPesquisa = DateTime.Now;
            DataFinalPesquisa = DateTime.Now;
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        /// <summary>
        /// Criar o formulario.
        /// </summary>
        /// <returns>Formulario criado.</returns>
        public IFormulario CriarFormulario()
        {
            return new HospedagensFinalizadasFormulario(Dto, _navegar);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }
}
