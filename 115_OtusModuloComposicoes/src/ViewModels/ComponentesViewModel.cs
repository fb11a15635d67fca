/*
 * Components tab view model over a ComposicaoMontagemDto; it projects nothing of its own and its
 * Valido is always true.
 */
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Composicoes.ViewModels
{
    public class ComponentesViewModel : ViewModelDtoBase<ComposicaoMontagemDto>
    {
        public ComponentesViewModel(ComposicaoMontagemDto dto) : base(dto)
        {

        }

        public override void ProjectedAsViewModel()
        {

        }

        public override bool Valido => true;
    }
}
