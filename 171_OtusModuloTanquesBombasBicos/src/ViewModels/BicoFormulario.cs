/*
 * Form for a BicoDto that builds its single tab during construction: a BicoAbaViewModel over a
 * BicoViewModel wrapping the same Dto held by the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BicoFormulario : FormularioEntity<BicoDto>
    {
        public BicoFormulario(BicoDto dto)
            : base(dto)
        {
            AdicionarAbas();
        }

        private void AdicionarAbas()
        {
            AdicionarProjetarAbas
                (
                    new BicoAbaViewModel(new BicoViewModel(Dto))
                );
        }
    }
}
