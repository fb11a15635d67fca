/*
 * Filter descriptor with code 9; it is not registered in Filtros, so ObterPorCodigo never returns
 * it.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class MovimentacaoEntrada : Filtro
    {
        public override string Descricao => "Movimentação de entrada";

        public override int Codigo => Filtros.MovimentacaoEntrada;
    }
}
