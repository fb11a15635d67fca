/*
 * Classification code 4, found through Classificacoes.ObterClassificacaoPorCodigo(4).
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// Público (code 4).
    /// </summary>
    public class Publico : Classificacao
    {
        public Publico() : base(4, "Público")
        {
        }
    }
}
