/*
 * Filter descriptor with code 7; it is the instance that ObterPorCodigo(7) returns.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class ProdutoServico : Filtro
    {
        public override int Codigo => Filtros.ProdutoServico;

        public override string Descricao => "Produto/Serviço";
    }
}
