/*
 * Add-mode record screen for a ConferenciaEstoqueDto, built on FichaBaseAdicionar. The constructor
 * wires ImportarArquivoColetorDadosCommand to the action held in _a. The command is enabled only
 * while the current Formulario is a ConferenciaEstoqueFormulario whose view model is not showing
 * unrelated items. Closing skips the confirm-on-close prompt.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.ViewModel.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel.ModelException;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using Microsoft.Win32;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Msg;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Tools;

namespace Otus.Modulo.ConferenciasEstoque.ViewModels
{
    public class ConferenciaEstoqueFichaAdicionarViewModel : FichaBaseAdicionar<ConferenciaEstoqueDto, ConferenciaEstoqueViewModel, IConferenciaEstoqueModuleService>
    {
        public ConferenciaEstoqueFichaAdicionarViewModel(IWService service) : base(service)
        {
            ImportarArquivoColetorDadosCommand = new DelegateCommand(ImportarArquivoColetorDados, PodeImportarArquivoColetorDados);
        }

        /// <summary>
        /// Re-evaluated on every access, so it always reflects whatever Formulario holds now;
        /// PodeImportarArquivoColetorDados reads it twice.
        /// </summary>
        private ConferenciaEstoqueFormulario _formulario => HelperObject.To<ConferenciaEstoqueFormulario>(Formulario);

        private void ImportarArquivoColetorDados()
        {
            // Runs _a when it is set; while _a is null the command does nothing.
            _a?.Invoke();
        }

        private Action _a;
        private bool PodeImportarArquivoColetorDados()
        {
            return HelperObject.IsNotNull(_formulario) && !_formulario.ConferenciaEstoqueViewModel.MostrarItensNaoRelacionados;
        }

        public ICommand ImportarArquivoColetorDadosCommand { get; set; }


        public override void FecharView()
        {
            // Turned off before the base close so the view closes without asking for confirmation.
            DisableConfirmOnClose();
            base.FecharView();
        }


    }
}
