/*
 * Three distinct values; five aliases map onto them, so NaoDefinido, NaoInformado and Nulo all
 * equal NaoAplicavel at 0, Sim equals 1 and NaoRelevante equals 2.
 */
namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoIndicadorEscalaRelevante
    {
        NaoAplicavel = 0,
        ProduzidoEscalaRelevante = 1,
        ProduzidoEscalaNaoRelevante = 2,
        NaoDefinido = NaoAplicavel,
        NaoInformado = NaoAplicavel,
        Nulo = NaoAplicavel,
        Sim = ProduzidoEscalaRelevante,
        NaoRelevante = ProduzidoEscalaNaoRelevante,
    }
}
