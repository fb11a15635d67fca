/*
 * Wraps a TanqueLmcDto for binding. It copies the starting and ending volumes into observable
 * properties whose setters write each change back into the same DTO, so edits reach it without a
 * separate copy step.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class TanqueLmcViewModel : BindableBase
    {
        public TanqueLmcViewModel(TanqueLmcDto tanqueLmcDto)
        {
            TanqueLmcDto = tanqueLmcDto;
            VolumeInicial = tanqueLmcDto.VolumeInicial;
            VolumeFinal = tanqueLmcDto.VolumeFinal;
        }

        /// <summary>
        /// With a protected setter, only this class or a subclass can swap the wrapped DTO.
        /// </summary>
        public TanqueLmcDto TanqueLmcDto { get; protected set; }

        public decimal VolumeInicial
        {
            get { return GetProperty(() => VolumeInicial); }
            set { SetProperty(() => VolumeInicial, value, () => { TanqueLmcDto.VolumeInicial = value; }); }
        }

        public decimal VolumeFinal
        {
            get { return GetProperty(() => VolumeFinal); }
            set { SetProperty(() => VolumeFinal, value, () => { TanqueLmcDto.VolumeFinal = value; }); }
        }
    }
}
