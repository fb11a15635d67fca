using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero
{
    /// <summary>
    /// The ways a number search can match, found by their code.
    /// </summary>
    public static class TiposBuscaNumero
    {
        public static IEnumerable<TipoBuscaNumero> Dados => new TipoBuscaNumero[] { new Especifico(), new Contem() };

        /// <summary>
        /// A new instance of the kind with the code; null when no kind has it.
        /// </summary>
        public static TipoBuscaNumero ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
