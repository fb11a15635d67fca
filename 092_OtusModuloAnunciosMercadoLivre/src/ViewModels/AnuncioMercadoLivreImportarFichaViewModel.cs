/*
 * Drives the ad import dialog. The add command turns a valid form into a DTO and closes the view.
 * The ParametroRetornado handler then puts a DTO of the form into the navigation parameters as
 * "DtoIncluir", but only if an add stored one. The handler is attached in the constructor and
 * detached in Dispose.
 */
using System;

using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Utils.Ficha;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreImportarFichaViewModel : FichaBase<AnuncioDto, AnuncioMercadoLivreImportarViewModel>
    {
        #region [  PRIVATE FIELDS  ]

        /// <summary>
        /// Stays null until an add runs with a valid form; after that, only whether it is null is
        /// read.
        /// </summary>
        private AnuncioDto _parametro;

        #endregion
        #region [  CONSTRUTOR  ]

        public AnuncioMercadoLivreImportarFichaViewModel()
            : base("Importar anúncio")
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            ParametroRetornado += OnParametroRetornado;
            DisableConfirmOnClose();
        }

        #endregion
        #region [  PRIVATE METHODS  ]


        private void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            if (!HelperObject.IsNull(_parametro))
            {
                // The value sent is a new DTO built from the current form, not the stored
                // _parametro.
                navigationContext.Parameters.Add("DtoIncluir", ((IFormularioEntity)Formulario).ToDto<AnuncioDto>());
            }
        }

        private void Adicionar()
        {
            try
            {
                if (Formulario.Valido)
                {
                    _parametro = ((IFormularioEntity)Formulario).ToDto<AnuncioDto>();
                }
                // Runs even when the form is invalid, so the view closes without a result and no
                // DtoIncluir is added.
                FecharView();

            }
            catch (Exception erro)
            {
                HelperException.ShowLastException(erro, "");
            }
        }
        private bool PodeAdicionar()
        {
            // A null form counts as not addable, keeping the command disabled.
            return Formulario != null && Formulario.Valido;
        }

        #endregion
        #region [  PUBLIC PROPERTIES  ]

        public System.Windows.Input.ICommand AdicionarCommand { get; set; }

        public override void Dispose()
        {
            ParametroRetornado -= OnParametroRetornado;
            base.Dispose();
        }

        #endregion

    }
}
