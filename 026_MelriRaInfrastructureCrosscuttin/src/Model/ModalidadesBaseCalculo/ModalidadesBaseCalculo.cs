using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo
{
    /// <summary>
    /// The values of ModalidadeBaseCalculo, found by their code.
    /// </summary>
    public static class ModalidadesBaseCalculo
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<ModalidadeBaseCalculo> Dados => new ModalidadeBaseCalculo[]
        {
            new MargemValorAgregado(), new Pauta(), new PrecoMaximoTabelado(), new ValorOperacao()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static ModalidadeBaseCalculo ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
