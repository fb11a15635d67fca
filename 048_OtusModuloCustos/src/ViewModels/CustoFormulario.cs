/*
 * Builds the cost form from a CustoDto and attaches its single main tab, which wraps a
 * CustoViewModel.
 */
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Custos.ViewModels
{
    public class CustoFormulario : FormularioEntity<CustoDto>
    {
        public CustoFormulario(CustoDto dto)
            : base(dto)
        {
            // The tab gets a fresh CustoViewModel over the same Dto the form holds.
            AdicionarProjetarAbas(new CustoAbaViewModel(new CustoViewModel(Dto)));
        }
    }
}
