/*
 * Builds the form for a TanqueDto with two tabs: one over the main data, and one over a new list
 * copied from the DTO's Bombas.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class TanqueFormulario : FormularioEntity<TanqueDto>
    {
        public TanqueFormulario(TanqueDto dto) : base(dto)
        {
            CriarAbas();
        }

        private void CriarAbas()
        {
            AdicionarProjetarAbas(new TanqueAbaViewModel(new TanqueViewModel(Dto)), new BombaAbaViewModel(new BombaViewModel(Dto.Bombas.ToList())));
        }
    }
}
