using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete
{
    /// <summary>
    /// The values of ModalidadeFrete, found by their code.
    /// </summary>
    public static class ModalidadesFrete
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<ModalidadeFrete> Dados => new ModalidadeFrete[]
        {
            new PorContaEmitente(), new PorContaDestinatarioRemetente(), new PorContaTerceiros(),
            new TransporteProprioRemetente(), new TransporteProprioDestinatario(), new SemFrete()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static ModalidadeFrete ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
