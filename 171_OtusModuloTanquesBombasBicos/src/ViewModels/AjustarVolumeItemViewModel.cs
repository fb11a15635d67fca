/*
 * Wraps one AjusteVolumeDto as a list item for the volume-adjustment screen; the DTO reference is
 * set once at creation.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class AjustarVolumeItemViewModel : BindableBase
    {
        private AjustarVolumeItemViewModel(AjusteVolumeDto ajusteVolumeDto)
        {
            AjusteVolumeDto = ajusteVolumeDto;
        }

        /// <summary>
        /// The static factory lets the type be passed as a method group, as in
        /// Select(AjustarVolumeItemViewModel.Criar).
        /// </summary>
        public static AjustarVolumeItemViewModel Criar(AjusteVolumeDto ajusteVolumeDto)
        {
            return new AjustarVolumeItemViewModel(ajusteVolumeDto);
        }

        public AjusteVolumeDto AjusteVolumeDto { get; }
    }
}
