/*
 * A form wrapping an AnuncioDto that registers a single import tab when it is constructed.
 */
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreImportarFormulario : FormularioEntity<AnuncioDto>
    {
        #region [  CONSTRUTOR  ]

        public AnuncioMercadoLivreImportarFormulario(AnuncioDto dto)
            : base(dto)
        {
            // The tab's view model gets the base's Dto property, read after base(dto) has run.
            AdicionarProjetarAbas(
                new AnuncioMercadoLivreImportarAbaViewModel(new AnuncioMercadoLivreImportarViewModel(Dto))
            );
        }

        #endregion
    }
}
