/*
 * Builds the sheet-generation form for a VolumeDto with a single tab. That tab's view model
 * receives the form's Dto and the obterVolume callback, which maps a date to a volume
 * asynchronously.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Threading.Tasks;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class GerarFolhasFormulario : FormularioEntity<VolumeDto>
    {
        public GerarFolhasFormulario(VolumeDto dto, Func<DateTime, Task<VolumeDto>> obterVolume) : base(dto)
        {
            AdicionarProjetarAbas(new GerarFolhasAbaViewModel(new GerarFolhasViewModel(obterVolume, Dto)));
        }
    }
}
