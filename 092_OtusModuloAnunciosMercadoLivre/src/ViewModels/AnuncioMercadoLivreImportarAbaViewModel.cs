/*
 * A tab labelled "Importar" that forwards its view model to the base class and adds no behaviour
 * of its own.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Fiscais;
using Otus.Infraestrutura.Views;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreImportarAbaViewModel: AbaPrincipalViewModelBase
    {
        #region [  CONSTRUTOR  ]

        /// <summary>
        /// The same text fills both of the base's leading arguments.
        /// </summary>
        public AnuncioMercadoLivreImportarAbaViewModel(IViewModelPrincipal viewModel)
            : base("Importar", "Importar", viewModel)
        {
        }

        #endregion
    }
}
