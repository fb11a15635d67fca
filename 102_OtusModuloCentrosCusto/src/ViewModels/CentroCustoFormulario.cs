/*
 * Form model for one cost center: it wraps the DTO and, when constructed, adds one tab whose view
 * model projects that same DTO.
 */
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.CentrosCusto.ViewModels
{
    public class CentroCustoFormulario : FormularioEntity<CentroCustoDto>
    {
        public CentroCustoFormulario(CentroCustoDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(
                new CentroCustoAbaViewModel(new CentroCustoViewModel(Dto))
            );
        }

    }
}
