/*
 * Builds the attachment form from navigation parameters. Prism delivers the image and file
 * collections under the keys "Imagens" and "Arquivos". OnParametroInformado stores them in the two
 * fields, then calls CriarFormulario, which reads those fields. The form it creates holds one tab
 * wrapping the attachment view model.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.VisualizarAnexos.ViewModels
{
    public class VisualizarAnexoFichaViewModel : FichaBase<CodigoDescricaoDto, VisualizarAnexoViewModel>
    {
        IEnumerable<ImagemViewModel> _imagens;
        IEnumerable<ArquivoViewModel> _arquivos;

        public VisualizarAnexoFichaViewModel() : base("Anexos") { }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The `as` casts yield null when a parameter holds a value of another type.
            _imagens = navigationParameters["Imagens"] as IEnumerable<ImagemViewModel>;
            _arquivos = navigationParameters["Arquivos"] as IEnumerable<ArquivoViewModel>;

            // The form is built only on the first call. Later parameters still overwrite the
            // fields, but the existing tab keeps the first collections.
            if (Formulario == null)
                CriarFormulario();

            DisableConfirmOnClose();
        }

        protected override void CriarFormulario()
        {
            Formulario = new VisualizarAnexoFormulario(_imagens, _arquivos);
        }
    }

    /// <summary>
    /// Receives the collections and projects them as a single attachments tab.
    /// </summary>
    public class VisualizarAnexoFormulario : Formulario
    {
        public VisualizarAnexoFormulario(IEnumerable<ImagemViewModel> imagens, IEnumerable<ArquivoViewModel> arquivos)
        {
            AdicionarProjetarAbas(new VisualizarAnexoAbaViewModel(new VisualizarAnexoViewModel(imagens, arquivos)));
        }
    }
}
