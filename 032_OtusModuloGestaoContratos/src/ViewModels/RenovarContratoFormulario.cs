/*
 * Builds the renewal form over one contract, with a renewal tab and a printing tab whose view
 * models are both created on the form's Dto.
 */
using Otus.Modulo.GestaoContratos.Wcf;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class RenovarContratoFormulario : FormularioEntity<GestaoContratoDto>
    {
        public RenovarContratoFormulario(GestaoContratoDto contrato) : base(contrato)
        {
            AdicionarProjetarAbas(
                new RenovarContratoAbaViewModel(new RenovarContratoViewModel(Dto)),
                new ImpressaoContratoAbaViewModel(new ImpressaoContratoViewModel(Dto))
                );
        }
    }
}
