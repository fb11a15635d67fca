using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The natures of operation that come with the system, found by their code.
    /// </summary>
    public static class NaturezasOperacao
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<INaturezaOperacao> Dados => new INaturezaOperacao[]
        {
            new Venda(), new Transferencia(), new Devolucao(), new Consignacao(), new Remessa(),
            new Importacao(), new Exportacao(), new Suframa(), new ProdutorRural(), new Compra(),
            new Feira(), new OutrasOperacoes()
        };

        /// <summary>
        /// A new instance of the fixed nature with the code; null when none has it.
        /// </summary>
        public static INaturezaOperacao ObterPorCodigo(long codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
