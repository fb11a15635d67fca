/*
 * Tax classification code 1, which Classificacoes.ObterClassificacaoPorCodigo(1) returns as a new
 * instance.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// Contribuinte (code 1).
    /// </summary>
    public class Contribuinte : Classificacao
    {
        public Contribuinte() : base(1, "Contribuinte")
        {
        }
    }
}
