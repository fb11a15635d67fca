/*
 * Main view model for the initial volume form. It builds its VolumeInicialFormulario and supplies
 * the form title. On projection it stamps the current time and builds the tank rows sorted by tank
 * number. Data and each tank row write their edits straight into the shared VolumeDto.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class VolumeInicialViewModel : ViewModelDtoBase<VolumeDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public VolumeInicialViewModel()
        {
        }

        public VolumeInicialViewModel(VolumeDto dto) : base(dto)
        {
        }

        public IFormulario CriarFormulario()
        {
            return new VolumeInicialFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            // Setting Data also writes it into Dto.Data, so every projection overwrites the DTO's
            // date with the current moment.
            Data = DateTime.Now;
            TanquesVolume = new Lista<TanqueVolumeViewModel>();
            // Rows are sorted by Numero, so tanks numbered 3, 1, 2 appear as 1, 2, 3. Each row
            // wraps the DTO's own tank entry, so volume edits reach Dto.Tanques.
            TanquesVolume.Adicionar(Dto.Tanques.OrderBy(a => a.Numero).Select(x => new TanqueVolumeViewModel(x)));
        }

        public string ToTituloFicha()
        {
            return "Volume Inicial";
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set
            {
                SetProperty(
                            () => Data, value,
                            () =>
                            {
                                // Runs through SetProperty's change callback, so the DTO is
                                // updated only when the value actually changes.
                                Dto.Data = Data;
                            });
            }
        }

        public Lista<TanqueVolumeViewModel> TanquesVolume { get; set; }
    }
}
