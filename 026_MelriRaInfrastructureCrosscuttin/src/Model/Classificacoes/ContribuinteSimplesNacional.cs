/*
 * Classification code 5, listed fifth in Classificacoes.Dados after Publico, so
 * ObterClassificacaoPorCodigo(5) returns a new one.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// Contribuinte Simples Nacional (code 5).
    /// </summary>
    public class ContribuinteSimplesNacional : Classificacao
    {
        public ContribuinteSimplesNacional() : base(5, "Contribuinte Simples Nacional")
        {
        }
    }
}
