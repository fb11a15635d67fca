/*
 * Drives the ABC Farma import screen. The first navigation parameter triggers loading the
 * initialization data, building the form and filling the history tab. The command runs the import
 * on the service. Both paths push the returned history list into the form's tabs through
 * SetarHistoricos, and they show service faults to the user instead of throwing them.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesAbcFarma;
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.ImportacoesAbcFarma.ViewModels
{
    public class ImportacaoAbcFarmaFichaViewModel : FichaBase<ImportacaoAbcFarmaDto, ImportacaoAbcFarmaViewModel>
    {
        private readonly IWService _service;
        private readonly IConfiguracaoClientService _configuracaoClientService;

        public ImportacaoAbcFarmaFichaViewModel(IWService service, IConfiguracaoClientService configuracaoClientService)
            : base("Importação ABC Farma")
        {
            _service = service;
            _configuracaoClientService = configuracaoClientService;
            ExecutarCommand = new AsyncCommand(Executar, PodeExecutar);
        }

        private bool PodeExecutar()
        {
            // Returns false while Formulario is still null, before CriarFormulario has finished,
            // or when the form reports itself invalid.
            return Formulario?.Valido ?? false;
        }

        private Task Executar()
        {
            // The user must answer Yes; any other answer returns a completed task, and nothing is
            // sent.
            if (DialogoFactory.MostrarDialogoSimNao("Atenção! Esse processo poderá alterar o preço de venda dos medicamentos.\nÉ recomendado realizar um backup da base de dados antes de prosseguir, uma vez que este processo é irreversível. Deseja continuar?") != MessageBoxResult.Yes)
                return Task.CompletedTask;

            // Only the synchronous steps are covered here; a failed remote call surfaces in the
            // continuation instead.
            try
            {
                var dto = ((ImportacaoAbcFarmaFormulario)Formulario).ViewModel.ObterDto();

                LoaderProcessoService.MostrarLoader("Importando tabela ABC Farma!");

                // The continuation is what gets returned, so the command's task ends only after
                // the result has been handled and the loader hidden.
                return _service.Canal<IImportacaoAbcFarmaModuleService, Task<IEnumerable<HistoricoConsultaDto>>>(x => x.ImportarArquivoAbcFarma(dto))
                    .ContinueWith(x =>
                    {
                        if (x.IsFaulted)
                        {
                            HelperException.ShowLastException(x.Exception);
                        }
                        else
                        {
                            DialogoFactory.MostrarDialogoConfirma("Tabela ABC Farma importada!");

                            // Every tab gets the call typed to HistoricoConsultaViewModel; only
                            // the form's history tab holds that type, and it receives the list
                            // returned by the import.
                            foreach (IAbaViewModelBase abaViewModelBase in ((ImportacaoAbcFarmaFormulario)Formulario).Abas)
                                abaViewModelBase.ViewModel.ToDo<HistoricoConsultaViewModel>(a => a.SetarHistoricos(x.Result));
                        }

                        // Runs in both branches, so the loader closes whether the import failed or
                        // succeeded.
                        LoaderProcessoService.EsconderLoader();
                        
                    });
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The form is built only once; later navigations with parameters keep the existing
            // form and its history.
            if (Formulario == null)
                CriarFormulario();
        }

        protected override async void CriarFormulario()
        {
            ImportacaoAbcFarmaDadosDto dto = await _service.Canal<IImportacaoAbcFarmaModuleService, Task<ImportacaoAbcFarmaDadosDto>>(x => x.ObterDadosInicializacao());

            // Formulario is set before the history request so that the continuation below can walk
            // its tabs.
            Formulario = new ImportacaoAbcFarmaFormulario(dto, _configuracaoClientService);
            
            await _service.Canal<IImportacaoAbcFarmaModuleService, Task<IEnumerable<HistoricoConsultaDto>>>(x => x.ObterHistoricosConsulta(TipoHistoricoConsulta.AbcFarma))
                .ContinueWith(task =>
                {
                    // On failure, the error is shown and the history tab is left unfilled.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    foreach (IAbaViewModelBase abaViewModelBase in ((ImportacaoAbcFarmaFormulario)Formulario).Abas)
                        abaViewModelBase.ViewModel.ToDo<HistoricoConsultaViewModel>(x => x.SetarHistoricos(task.Result));
                });
            
        }

        public ICommand ExecutarCommand { get; set; }
    }
}
