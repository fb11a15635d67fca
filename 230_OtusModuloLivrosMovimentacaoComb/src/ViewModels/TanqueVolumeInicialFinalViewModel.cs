/*
 * Adds an ending volume to the tank volume wrapper. The value is copied from the DTO after the
 * base constructor has set TanqueVolumeDto and is written back to that DTO on each change.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class TanqueVolumeInicialFinalViewModel : TanqueVolumeViewModel
    {
        public TanqueVolumeInicialFinalViewModel(TanqueVolumeDto dto) : base(dto)
        {
            VolumeFinal = dto.VolumeFinal;
        }

        public decimal VolumeFinal
        {
            get { return GetProperty(() => VolumeFinal); }
            set { SetProperty(() => VolumeFinal, value, () => { TanqueVolumeDto.VolumeFinal = value; }); }
        }
    }
}
