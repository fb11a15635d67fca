/*
 * Form for a VolumeDto that registers a single tab, the initial volume tab, wrapping a new
 * VolumeInicialViewModel built over the form's Dto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class VolumeInicialFormulario : FormularioEntity<VolumeDto>
    {
        public VolumeInicialFormulario(VolumeDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new VolumeInicialAbaViewModel(new VolumeInicialViewModel(Dto)));
        }
    }
}
