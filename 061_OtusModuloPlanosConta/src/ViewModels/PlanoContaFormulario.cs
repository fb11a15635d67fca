/*
 * Builds the form for one PlanoContaDto: after the base constructor runs, a single tab, a
 * PlanoContaAbaViewModel wrapping a PlanoContaViewModel over the inherited Dto, goes to
 * AdicionarProjetarAbas.
 */
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PlanosConta.ViewModels;

namespace Otus.Modulo.PlanosConta.ViewModels
{
    public class PlanoContaFormulario : FormularioEntity<PlanoContaDto>
    {
        public PlanoContaFormulario(PlanoContaDto dto)
            : base(dto)
        {
            var abas = new[]{
                new PlanoContaAbaViewModel(new PlanoContaViewModel(Dto))
            };

            AdicionarProjetarAbas(abas);
        }
    }
}
