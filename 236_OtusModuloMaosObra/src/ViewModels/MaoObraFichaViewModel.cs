/*
 * Form view model for the labour record. When navigation supplies parameters, it loads a
 * MaoObraDto from the service once and wraps it in a MaoObraFormulario. Its save command turns the
 * form back into a DTO, sends it through the same service and closes the view. Saving is enabled
 * only while a form exists and reports itself valid. A failed load shows a dialog and closes the
 * view; a failed save goes to HelperException.
 */
namespace Otus.Modulo.MaosObra.ViewModels
{
    #region NAMESPACES

    using System;
    using System.Windows;
    using System.Windows.Input;

    using DevExpress.Mvvm;

    using MelriRa.Application.Main.Dto.Industrias.MaosObra;
    using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    using Otus.Infraestrutura.ViewModels;

    using Prism.Regions;

    #endregion NAMESPACES

    public class MaoObraFichaViewModel : FichaBase<MaoObraDto, MaoObraViewModel>
    {
        private readonly IWService _service;

        public MaoObraFichaViewModel(IWService service)
            : base(string.Empty)
        {
            _service = service;
            // PodeGravar is the command's can-execute check, so saving stays disabled until a
            // valid form is loaded.
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }

        #region COMMANDS IMPLEMENTATION

        public ICommand GravarCommand { get; set; }

        #endregion

        #region METODOS

        private void Gravar()
        {
            try
            {
                var MaoObraDto = ((IFormularioEntity) Formulario).ToDto<MaoObraDto>();
                _service.Canal((IMaoObraModuleService service) => service.SalvarAsync(MaoObraDto));

                // Confirmation is switched off first, so closing right after a save does not
                // prompt about leaving the form.
                DisableConfirmOnClose();
                FecharView();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private bool PodeGravar()
        {
            return Formulario != null && Formulario.Valido;
        }

        #endregion

        #region IMPLEMENTACOES

        #region ParametroInformado

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // A form that already exists is kept, so a repeated parameter notification does
                // not reload it and discard edits.
                if (!HelperObject.IsNull(Formulario))
                    return;

                // Blocks on Result until the service returns the DTO.
                var dto = _service.Canal((IMaoObraModuleService service) => service.ObterDtoAsync()).Result;
                Formulario = new MaoObraFormulario(dto);
            }
            catch (Exception ex)
            {
                // InnerException may be null; the conditional access then adds nothing after the
                // newline.
                DialogoFactory.MostrarDialogoConfirma(ex.Message + Environment.NewLine + ex.InnerException?.Message, false, HorizontalAlignment.Center);

                FecharView();
            }
        }

        #endregion ParametroInformado

        #endregion IMPLEMENTACOES
    }
}
