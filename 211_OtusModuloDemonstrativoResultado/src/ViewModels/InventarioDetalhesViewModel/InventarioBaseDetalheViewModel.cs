/*
 * Generic abstract base for inventory detail view models. It forwards the report print service to
 * BaseDetalheViewModel and replaces projection with a no-op, so derived classes start projection
 * with nothing set up.
 */
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.InventarioDetalhesViewModel
{
    public abstract class InventarioBaseDetalheViewModel<TDto> : BaseDetalheViewModel<TDto> where TDto : class 
    {
        protected InventarioBaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {

        }

        /// <summary>
        /// The empty body means a derived call to base.ProjectedAsViewModel does not reach
        /// BaseDetalheViewModel's projection.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }
    }
}
