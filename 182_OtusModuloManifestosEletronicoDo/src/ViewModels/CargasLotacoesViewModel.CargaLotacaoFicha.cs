/*
 * Edits a single CargaLotacaoDto in a detail form opened by navigation. OnParametroInformado reads
 * a result callback and the Dto from the navigation parameters, builds the form once, and turns
 * off the confirmation on close. Gravar turns the form back into a CargaLotacaoDto, passes it to
 * the callback if one was given, and closes the view. GravarCommand is enabled only while the form
 * exists and reports itself valid.
 */
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
	public class CargaLotacaoFichaViewModel : FichaBase<CargaLotacaoDto, CargasLotacoesViewModel.CargaLotacaoCarregamentoViewModel>
	{
		#region Construtor

		private SelecaoNavigateParameterCallBack<CargaLotacaoDto> _selecaoNavigateParameterCallBack;

		public CargaLotacaoFichaViewModel() : base("Informações da carga de lotação")
		{
			GravarCommand = new DelegateCommand(Gravar, PodeGravar);
		}

		private bool PodeGravar()
		{
			return Formulario.IsNotNull() && Formulario.Valido;
		}

		private void Gravar()
		{
			var item = ((CargasLotacoesViewModel.CargaLotacaoFormulario)Formulario).ToDto<CargaLotacaoDto>();

            _selecaoNavigateParameterCallBack?.CallBack(item);

			this.FecharView();
		}

        #endregion

        #region Propriedades

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The key is the callback type's Name; a value of any other type leaves the field
            // null, and Gravar then closes without reporting a result.
            _selecaoNavigateParameterCallBack = navigationParameters[typeof(SelecaoNavigateParameterCallBack<CargaLotacaoDto>).Name] as SelecaoNavigateParameterCallBack<CargaLotacaoDto>;

            Dto = navigationParameters["Dto"] as CargaLotacaoDto;

            // The form is built only on the first delivery of parameters; a later delivery
            // replaces Dto but keeps the existing form.
            if (Formulario == null)
                CriarFormulario();

            DisableConfirmOnClose();
        }

        public CargaLotacaoDto Dto { get; set; }

        #endregion

        #region Métodos

		protected override void CriarFormulario()
		{
			// A null Dto and a CargaLotacaoDtoNull instance both start a blank CargaLotacaoDto, so
			// the form never wraps the null object.
			Formulario = new CargasLotacoesViewModel.CargaLotacaoFormulario(Dto == null || Dto.Is<CargaLotacaoDtoNull>() ? new CargaLotacaoDto() : Dto);
		}

		#endregion

		#region Comandos

		public ICommand GravarCommand { get; set; }

        #endregion
	}
}
