using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// The values of Classificacao, found by their code.
    /// </summary>
    public static class Classificacoes
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<Classificacao> Dados => new Classificacao[]
        {
            new Contribuinte(), new Industria(), new IndustriaSimplesNacional(), new Publico(),
            new ContribuinteSimplesNacional(), new NaoContribuinte(), new ProdutorRuralPessoaFisica(),
            new ProdutorRuralPessoaJuridica()
        };

        /// <summary>
        /// A new instance of the classification with the code; null when none has it.
        /// </summary>
        public static Classificacao ObterClassificacaoPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
