/*
 * Wraps the records to send as form data and adds one tab, whose view model is built from the
 * base's Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class EnviarQuartosHunitFormulario : FormularioEntity<IEnumerable<AgrupamentoQuartoDto>>
    {
        public EnviarQuartosHunitFormulario(IEnumerable<AgrupamentoQuartoDto> agrupamentos) : base(agrupamentos)
        {
            AdicionarProjetarAbas(
                new EnviarQuartosHunitAbaViewModel(new EnviarQuartosHunitViewModel(Dto)));
        }


    }
}
