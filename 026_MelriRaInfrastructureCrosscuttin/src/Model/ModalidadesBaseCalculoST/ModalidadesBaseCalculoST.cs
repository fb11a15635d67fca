using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST
{
    /// <summary>
    /// The values of ModalidadeBaseCalculoST, found by their code.
    /// </summary>
    public static class ModalidadesBaseCalculoST
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<ModalidadeBaseCalculoST> Dados => new ModalidadeBaseCalculoST[]
        {
            new PrecoTabeladoOuMaximoSugerido(), new ListaNegativa(), new ListaPositiva(),
            new ListaNeutra(), new MargemValorAgregado(), new Pauta(), new ValorOperacao()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static ModalidadeBaseCalculoST ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
