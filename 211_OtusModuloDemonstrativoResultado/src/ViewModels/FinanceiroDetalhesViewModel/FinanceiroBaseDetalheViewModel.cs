/*
 * Base class for the financial detail view models; it passes the report printing service to
 * BaseDetalheViewModel and replaces ProjectedAsViewModel with an empty body.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public abstract class FinanceiroBaseDetalheViewModel<TDto> : BaseDetalheViewModel<TDto> where TDto : class
    {
        protected FinanceiroBaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
        }

        /// <summary>
        /// Does not call the base version, so subclasses that call base.ProjectedAsViewModel() stop
        /// here and then run only their own setup.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }
    }
}
