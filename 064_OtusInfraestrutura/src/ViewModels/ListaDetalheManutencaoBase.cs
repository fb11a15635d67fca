/*
 * Base for detail lists whose items are themselves view models; projecting the list also projects
 * every item in it.
 */
using System.Collections.Generic;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaDetalheManutencaoBase<TDto, TViewModel> : ListaDetalheBase<TDto, TViewModel>
        where TDto : class
        where TViewModel : ViewModelDtoBase<TDto>
    {
        protected ListaDetalheManutencaoBase(IEnumerable<TDto> dtos)
            : base(dtos)
        {
            
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // Items are projected only after the base projection has run, each in the order Itens
            // yields them.
            foreach (var item in Itens)
            {
                item.ProjectedAsViewModel();
            }
        }
    }
}
