/*
 * Binds one tank's volume for editing. The constructor keeps the DTO and copies its Volume, and
 * the setter pushes each change back into TanqueVolumeDto.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class TanqueVolumeViewModel : BindableBase
    {
        public TanqueVolumeViewModel(TanqueVolumeDto dto)
        {
            TanqueVolumeDto = dto;
            Volume = dto.Volume;
        }

        /// <summary>
        /// The setter is public, but replacing the DTO does not refresh Volume.
        /// </summary>
        public TanqueVolumeDto TanqueVolumeDto { get; set; }

        public decimal Volume
        {
            get { return GetProperty(() => Volume); }
            set { SetProperty(() => Volume, value, () => { TanqueVolumeDto.Volume = value; }); }
        }
    }
}
