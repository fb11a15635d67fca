/*
 * Query terminal models coded 0 to 3. MercadoEnvios is the only member without a Descricao
 * attribute.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public enum TerminalConsulta
    {
        [Descricao("Elgin")]
        Elgin = 0,

        [Descricao("Gertec")]
        Gertec = 1,

        [Descricao("Sweda")]
        Sweda = 2,
        MercadoEnvios = 3
    }
}
