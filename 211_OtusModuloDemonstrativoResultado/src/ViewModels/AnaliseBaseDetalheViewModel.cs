/*
 * Abstract base for analysis detail view models over a class DTO; it hands the report-printing
 * service to its base and turns ProjectedAsViewModel into a no-op for derived classes.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels
{
    public abstract class AnaliseBaseDetalheViewModel<TDto> : BaseDetalheViewModel<TDto> where TDto : class
    {
        protected AnaliseBaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
        }

        public override void ProjectedAsViewModel()
        {
        }
    }
}
