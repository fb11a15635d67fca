/*
 * Builds the edit form for a boleto DTO and adds one main tab whose view model wraps the form's
 * own Dto.
 */
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GerenciadorBoletos.ViewModels
{
    public class GerenciadorBoletoFormulario : FormularioEntity<BoletoDto>
    {
        public GerenciadorBoletoFormulario(BoletoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new GerenciadorBoletoAbaViewModel(new GerenciadorBoletoViewModel(Dto)));
        }
    }
}
