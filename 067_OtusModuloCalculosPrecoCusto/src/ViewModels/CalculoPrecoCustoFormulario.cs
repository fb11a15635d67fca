/*
 * Form for one price-cost record. The constructor wraps the Dto held by the base in a new
 * CalculoPrecoCustoViewModel and adds it as a tab through the "PREÇO DE CUSTO" tab view model.
 */
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;


namespace Otus.Modulo.CalculosPrecoCusto.ViewModels
{
    public class CalculoPrecoCustoFormulario : FormularioEntity<CalculoPrecoCustoDto>
    {
        public CalculoPrecoCustoFormulario(CalculoPrecoCustoDto dto)
            : base(dto)
        {
            var viewmodel = new CalculoPrecoCustoViewModel(Dto);
            AdicionarProjetarAbas(new CalculoPrecoCustoAbaViewModel(viewmodel));
        }
    }
}
