/*
 * Hosts the import declaration editor as a form and returns the edited list to whoever opened it.
 * The caller passes a callback among the navigation parameters. Saving converts the form into a
 * list of DeclaracaoImportacaoDto, hands it to that callback and closes the view.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao
{
    public class DeclaracaoImportacaoFichaViewModel : FichaBase<IEnumerable<DeclaracaoImportacaoDto>, DeclaracaoImportacaoViewModel>
    {
        public ICommand GravarCommand { get; set; }

        private SelecaoNavigateParameterCallBack<IEnumerable<DeclaracaoImportacaoDto>> _selecaoNavigateParameterCallBack;

        public DeclaracaoImportacaoFichaViewModel() : base(string.Empty)
        {
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }

        /// <summary>
        /// The order of steps matters: the callback receives the list before the view closes, and
        /// DisableConfirmOnClose is called before FecharView.
        /// </summary>
        private void Gravar()
        {
            var declaracoesImportacao = (Formulario as IFormularioEntity).ToDto<IEnumerable<DeclaracaoImportacaoDto>>();
            ProcessarParametroRetornadoCustom(declaracoesImportacao);
            DisableConfirmOnClose();
            FecharView();
        }

        private void ProcessarParametroRetornadoCustom(IEnumerable<DeclaracaoImportacaoDto> declaracoesImportacao)
        {
            _selecaoNavigateParameterCallBack?.CallBack(declaracoesImportacao);
        }

        private bool PodeGravar()
        {
            // Saving stays disabled until a form exists and reports itself valid; for the detail
            // form this includes having at least one addition.
            return Formulario != null && Formulario.Valido;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The key is the generic type's Name, which for this closed generic is
            // "SelecaoNavigateParameterCallBack`1". A missing or differently typed entry becomes
            // null through 'as', and Gravar then skips the callback.
            ProcessarParametroInformadoCustomListaCallBack(navigationParameters[typeof (SelecaoNavigateParameterCallBack<IEnumerable<DeclaracaoImportacaoDto>>).Name] as SelecaoNavigateParameterCallBack<IEnumerable<DeclaracaoImportacaoDto>>);
        }

        private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<IEnumerable<DeclaracaoImportacaoDto>> selecaoNavigateParameterCallBack)
        {
            _selecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
        }
    }
}
