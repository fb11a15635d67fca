/*
 * Drives the fuel movement sheet list. It registers active and inactive sheet searches and exposes
 * commands bound to the view. Most commands open a form by navigating with a view model passed in
 * NavigationParameters, and one previews a report for the selected sheet. Calls to the module
 * service go through the injected _service channel. ObterVolume is awaited directly for the
 * initial volume form, and is also handed as a delegate to the sheet generation form. Deactivation
 * asks for a date, optionally includes later sheets, calls the service and then reruns the search
 * so the list shows the new state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.LivrosMovimentacaoCombustivel.Reports;
using Prism.Regions;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class LivroMovimentacaoCombustivelListaViewModel :
        ListaSelecaoBase<FolhaDto, FolhaViewModel>
    {
        /// <summary>
        /// Channel to the remote module service, used through Canal&lt;contract, result&gt; with a
        /// lambda that makes a single service call.
        /// </summary>
        private readonly IWService _service;

        public LivroMovimentacaoCombustivelListaViewModel(IWService service, IEntityAtivos<FolhaDto, ILivroMovimentacaoCombustivelModuleService> ativos, IEntityInativos<FolhaDto, ILivroMovimentacaoCombustivelModuleService> inativos)
        {
            // Both search options are registered in the constructor, so they exist before any
            // search is run from the view.
            Pesquisa.AdicionarOpcao(ativos);
            Pesquisa.AdicionarOpcao(inativos);

            _service = service;
            // Methods that await the service get AsyncCommand, and the synchronous ones get
            // DelegateCommand.
            RegistrarVolumeInicialCommand = new AsyncCommand(RegistrarVolumeInicial);
            // PodeEditarFolha is the can-execute check, so the edit command is disabled unless a
            // valid, active sheet is selected.
            EditarCommand = new DelegateCommand(EditarFolha, PodeEditarFolha);
            GerarFolhasCommand = new DelegateCommand(GerarFolhas);
            ImprimirLivroCommand = new DelegateCommand(ImprimirLivro);
            ImprimirCommand = new DelegateCommand(ImprimirFolha);
            DesativarCommand = new AsyncCommand(DesativarFolhas);
        }

        private async Task RegistrarVolumeInicial()
        {
            // The volume for the current moment is loaded before navigating, so the form opens
            // already filled.
            VolumeDto volume = await ObterVolume(DateTime.Now);
            // The result callback does nothing, so the list is left as it is after this form
            // closes.
            Navegar("VolumeInicialFichaView", result => { }, new NavigationParameters
                                                             {
                                                                 {
                                                                     typeof (VolumeInicialViewModel).Name,
                                                                     new VolumeInicialViewModel(volume)
                                                                 }
                                                             });
        }

        private bool PodeEditarFolha()
        {
            // The checks run in this order so that Selecionado.Dto is read only when a valid
            // selection exists. A sheet marked Desativada cannot be edited.
            return Itens.IsNotNull() && Itens.SelecionadoValido && !Itens.Selecionado.Dto.Desativada;
        }

        private void EditarFolha()
        {
            // The list state is updated only when the form reports Result == true. A cancelled or
            // null result leaves it unchanged.
            Navegar("FolhaFichaView", result => { if (result.Result == true) { Itens.Estado.AlterarEdicao(); } }, new NavigationParameters { { typeof (FolhaViewModel).Name, new FolhaViewModel(Itens.Selecionado.Dto) } });
        }

        private void GerarFolhas()
        {
            // Instead of a loaded value, the form receives an empty VolumeDto plus ObterVolume as
            // a Func<DateTime, Task<VolumeDto>>, so GerarFolhasViewModel decides which dates to
            // request.
            var dto = new VolumeDto();
            Func<DateTime, Task<VolumeDto>> func = ObterVolume;
            // The key is a literal, but it spells the same text that
            // typeof(GerarFolhasViewModel).Name would give, which is the convention the other
            // navigations use.
            Navegar("GerarFolhasFichaView", result => { }, new NavigationParameters
                                                                  {
                                                                      {
                                                                          "GerarFolhasViewModel",
                                                                          new GerarFolhasViewModel(func, dto)
                                                                      }
                                                                  });
        }

        private async Task<VolumeDto> ObterVolume(DateTime data)
        {
            // The channel returns the service's Task<VolumeDto>, and awaiting it here unwraps the
            // VolumeDto for the caller.
            return await _service.Canal<ILivroMovimentacaoCombustivelModuleService, Task<VolumeDto>>(service => service.Obter(data));
        }

        private void ImprimirLivro()
        {
            Navegar("ImprimirLivroMovimentacaoCombustivelFichaView", result => { }, new NavigationParameters
                                                                                        {
                                                                                            {
                                                                                                typeof (ImprimirLivroMovimentacaoCombustivelViewModel).Name,
                                                                                                new ImprimirLivroMovimentacaoCombustivelViewModel()
                                                                                            }
                                                                                        });
        }

        private void ImprimirFolha()
        {
            // The report is given a one-element list holding only the selected sheet's DTO.
            RelatorioFolhaLmc report = new RelatorioFolhaLmc(new List<FolhaDto>
                                                            {
                                                                Itens.Selecionado.Dto
                                                            });
            // Opens the DevExpress print preview dialog for the report.
            report.ShowPreviewDialog();
        }

        private async Task DesativarFolhas()
        {
            DateTime data;
            // The method continues only when the date dialog returns OK. The selected sheet's Data
            // goes to the dialog, and the chosen date comes back through the out parameter.
            if (DialogoFactory.MostrarDialogoEntradaDataInformacaoCarregada(out data, new DateTime(2000, 1, 1), "Data", "Informe a data referente as folhas que deseja desativar", Itens.Selecionado.Data) == MessageBoxResult.OK)
            {
                try
                {
                    // Defaults to No, so when no later sheets exist only the chosen date is
                    // deactivated.
                    MessageBoxResult desativarPosteriores = MessageBoxResult.No;
                    // This existence check is a synchronous call. The yes/no question is shown
                    // only when it returns true.
                    if (_service.Canal<ILivroMovimentacaoCombustivelModuleService, bool>(service => service.ExisteFolhaPosterior(data)))
                    {
                        desativarPosteriores = DialogoFactory.MostrarDialogoSimNao("Existem folhas posteriores, deseja desativar todas as folhas posteriores?");
                    }
                    // Later sheets are included only when the user explicitly answered Yes.
                    await _service.Canal<ILivroMovimentacaoCombustivelModuleService, Task>(service => service.Desativar(data, desativarPosteriores == MessageBoxResult.Yes));
                    // The confirmation text matches what was deactivated, with the date formatted
                    // as day/month/year.
                    DialogoFactory.MostrarDialogoConfirma(desativarPosteriores == MessageBoxResult.Yes ? $"As folhas referentes a data {data.Date:dd/MM/yyyy} e as posteriores foram desativadas!" : $"As folhas referentes a data {data.Date:dd/MM/yyyy} foram desativadas!");
                    // Reruns the search so the list reflects the sheets just deactivated.
                    Pesquisa.Contexto.PesquisarCommand.Execute(TipoPesquisa.Editar);
                }
                catch (Exception ex)
                {
                    // Any exception from the service calls or dialogs inside the try is shown to
                    // the user and not rethrown.
                    HelperException.ShowLastException(ex);
                }
            }
        }

        /// <summary>
        /// Command properties bound by the view. Each is assigned once in the constructor.
        /// </summary>
        public ICommand EditarCommand { get; set; }
        public ICommand RegistrarVolumeInicialCommand { get; set; }
        public ICommand GerarFolhasCommand { get; set; }
        public ICommand ImprimirLivroCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand DesativarCommand { get; set; }
    }
}
