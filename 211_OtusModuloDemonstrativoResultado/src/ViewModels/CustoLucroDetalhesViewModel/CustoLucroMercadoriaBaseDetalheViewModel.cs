/*
 * GraficoItem holds one month label with four decimal totals for cost, sales, profit and returns.
 * The abstract generic class passes the report printing service to BaseDetalheViewModel and
 * overrides ProjectedAsViewModel with an empty body.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.CustoLucroDetalhesViewModel
{
    public class GraficoItem
    {
        /// <summary>
        /// Mes defaults to an empty string, so a new item never holds a null label.
        /// </summary>
        public string Mes { get; set; } = string.Empty;
        public decimal CustoTotal { get; set; }
        public decimal VendaTotal { get; set; }
        public decimal ValorLucro { get; set; }
        public decimal Devolucao { get; set; }
    }

    public abstract class CustoLucroMercadoriaBaseDetalheViewModel<TDto> : BaseDetalheViewModel<TDto> where TDto : class
    {
        protected CustoLucroMercadoriaBaseDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
        }

        /// <summary>
        /// The empty override means subclasses project nothing here unless they override it again.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }
    }
}
