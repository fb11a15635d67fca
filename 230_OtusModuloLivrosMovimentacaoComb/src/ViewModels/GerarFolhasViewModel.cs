/*
 * Edits a VolumeDto that holds a date and its tanks' volumes, as the main view model for
 * generating folhas. Setting Data copies the date into the Dto, asks the injected function for
 * that date's VolumeDto and passes the result to UpdateModel. ProjectedAsViewModel rebuilds the
 * tank list from the Dto. AtualizarDto writes the date and tank DTOs back into a given VolumeDto,
 * and CriarFormulario gives the same Dto and function to a new form.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class GerarFolhasViewModel : ViewModelDtoBase<VolumeDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Looks up the VolumeDto for a date; only the two-argument constructor sets it.
        /// </summary>
        private readonly Func<DateTime, Task<VolumeDto>> _obterVolume;

        public GerarFolhasViewModel()
        {
        }

        public GerarFolhasViewModel(Func<DateTime, Task<VolumeDto>> obterVolume, VolumeDto dto) : base(dto)
        {
            _obterVolume = obterVolume;
        }

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set { SetProperty(() => Data, value, OnDataChanged); }
        }

        private async void OnDataChanged()
        {
            Dto.Data = Data;
            UpdateModel(await _obterVolume(Data));
        }

        public Lista<TanqueVolumeInicialFinalViewModel> TanquesVolume { get; set; }

        public override void ProjectedAsViewModel()
        {
            if (TanquesVolume.IsNotNull())
                TanquesVolume.Limpar();
            else
                TanquesVolume = new Lista<TanqueVolumeInicialFinalViewModel>();

            TanquesVolume.Adicionar(
                Dto.Tanques.OrderBy(a => a.Numero)
                .Select(x => new TanqueVolumeInicialFinalViewModel(x)));

            // Default date on the first projection; assigning it runs OnDataChanged, which loads
            // that day's volumes.
            if (Data == DateTime.MinValue)
                Data = DateTime.Now;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var volume = dto as VolumeDto;
            volume.Data = Data;
            // Tank DTOs come from the tank view models in list order, which is by Numero.
            volume.Tanques = TanquesVolume.Itens.Select(x => x.TanqueVolumeDto);
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            return new GerarFolhasFormulario(Dto, _obterVolume);
        }

        public string ToTituloFicha()
        {
            return "Gerar folhas";
        }
    }
}
