/*
 * Classification code 2; ObterClassificacaoPorCodigo(2) builds a fresh one from
 * Classificacoes.Dados on each call.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// Indústria (code 2).
    /// </summary>
    public class Industria : Classificacao
    {
        public Industria() : base(2, "Indústria")
        {
        }
    }
}
