/*
 * Shares ProdutoServico's code 7 but is unregistered, so looking up 7 returns ProdutoServico.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class ProdutoFiltro : Filtro
    {
        public override int Codigo => Filtros.ProdutoServico;

        public override string Descricao => "Produto";
    }
}
