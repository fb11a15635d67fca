using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ImportacoesGuiaDaFarmacia;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ImportacoesGuiaDaFarmacia.ViewModels
{
    public class ImportacaoGuiaDaFarmaciaFichaViewModel : FichaBase<ImportacaoGuiaDaFarmaciaDto, ImportacaoGuiaDaFarmaciaViewModel>
    {
        private readonly IWService _service;
        private readonly IConfiguracaoClientService _configuracaoClientService;

        public ImportacaoGuiaDaFarmaciaFichaViewModel(IWService service, IConfiguracaoClientService configuracaoClientService)
            : base("Importação Guia da Farmácia")
        {
            _service = service;
            _configuracaoClientService = configuracaoClientService;
            ExecutarCommand = new AsyncCommand(Executar, PodeExecutar);
        }

        public ICommand ExecutarCommand { get;  set; }

        /// <summary>
        /// The null-conditional with a false fallback keeps the command disabled while Formulario
        /// is still null, before CriarFormulario has finished awaiting the initialization data.
        /// </summary>
        private bool PodeExecutar()
            => Formulario?.Valido ?? false;

        private Task Executar()
        {
            var resultado = DialogoFactory.MostrarDialogoSimNao("Atenção! Esse processo poderá alterar o preço de venda dos medicamentos.\nÉ recomendado realizar um backup da base de dados antes de prosseguir, uma vez que este processo é irreversível. Deseja continuar?", false, 0, HorizontalAlignment.Center);

            // Any answer other than Yes returns a completed task, so the service is never called
            // and the loader never appears.
            if (resultado != MessageBoxResult.Yes)
                return Task.CompletedTask;

            // The cast relies on Formulario having been built by CriarFormulario. The DTO is read
            // before the loader is shown.
            var dto = ((ImportacaoGuiaDaFarmaciaFormulario)Formulario).ViewModel.ObterDto();
            LoaderProcessoService.MostrarLoader("Importando tabela Guia da farmácia!");

            // The continuation handles both outcomes. On a fault it reports the exception. On
            // success x.Result holds the updated history, which replaces the history tab's
            // contents. The loader is hidden after either branch.
            return _service.Canal<IImportacaoGuiaDaFarmaciaModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma.HistoricoConsultaDto>>>(x => x.ImportarArquivoGuiaDaFarmacia(dto))
                .ContinueWith(x =>
                {
                    if (x.IsFaulted)
                    {
                        HelperException.ShowLastException(x.Exception);
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma("Tabela Guia da farmácia importada!",false,HorizontalAlignment.Center);
                        foreach (var aba in Formulario.To<ImportacaoGuiaDaFarmaciaFormulario>().Abas)
                        {
                            aba.ViewModel.ToDo<HistoricoConsultaViewModel>(a => a.SetarHistoricos(x.Result));
                        }
                    }
                    LoaderProcessoService.EsconderLoader();
                });
        }

        protected async override void CriarFormulario()
        {
            // The initialization DTO must arrive before the form is built, because the form's view
            // model is constructed from it.
            var dto = await _service.Canal<IImportacaoGuiaDaFarmaciaModuleService, Task<ImportacaoGuiaDaFarmaciaDadosDto>>(x => x.ObterDadosInicializacao());
            
            // Formulario is assigned before the history request, so the tabs exist by the time the
            // continuation fills them.
            Formulario = new ImportacaoGuiaDaFarmaciaFormulario(dto, _configuracaoClientService);

            await _service.Canal<IImportacaoGuiaDaFarmaciaModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma.HistoricoConsultaDto>>>(x => x.ObterHistoricosConsulta(TipoHistoricoConsulta.GuiaDaFarmacia)).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
                else
                {
                    foreach (var a in Formulario.To<ImportacaoGuiaDaFarmaciaFormulario>().Abas)
                    {
                        a.ViewModel.ToDo<HistoricoConsultaViewModel>(x => x.SetarHistoricos(task.Result));
                    }
                }
            });
        }

        /// <summary>
        /// The form is created only while Formulario is null. Later notifications keep the existing
        /// form and its history.
        /// </summary>
        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            if (Formulario == null)
                CriarFormulario();
        }
    }
}
