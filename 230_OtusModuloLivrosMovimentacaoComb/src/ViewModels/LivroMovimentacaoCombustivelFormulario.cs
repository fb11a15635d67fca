/*
 * A form entity for a sheet DTO, which on construction registers a single tab: a FolhaAbaViewModel
 * wrapping a FolhaViewModel built over the base's Dto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class LivroMovimentacaoCombustivelFormulario : FormularioEntity<FolhaDto>
    {

        public LivroMovimentacaoCombustivelFormulario(FolhaDto dto) : base(dto)
        {
            AdicionarProjetarAbas(
                new FolhaAbaViewModel(new FolhaViewModel(Dto))
             );
        }
    }
}
