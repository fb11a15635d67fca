using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// The values of TipoViaTransporte, found by their code.
    /// </summary>
    public static class TiposViaTransporte
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<TipoViaTransporte> Dados => new TipoViaTransporte[]
        {
            new Maritima(), new Fluvial(), new Lacustre(), new Aerea(), new Postal(), new Ferroviaria(),
            new Rodoviaria(), new CondutoRedeTransmissao(), new MeiosProprios(),
            new EntradaSaidaFicta(), new Courier(), new Handcarry()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static TipoViaTransporte ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
