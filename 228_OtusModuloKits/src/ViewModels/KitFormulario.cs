/*
 * Builds the kit form with two tabs from one KitDto: main data through KitViewModel, and items
 * seeded from the DTO's items and price flag.
 */
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Kits.ViewModels
{
    public class KitFormulario : FormularioEntity<KitDto>
    {
        public KitFormulario(KitDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new KitAbaViewModel(new KitViewModel(Dto)),
                new KitItensAbaViewModel(new KitItensViewModel(Dto.Itens, Dto.UtilizarPrecoDosItensAoVender)));
        }
    }
}
