/*
 * Sim is 0 and the default, shown as "*"; Nao is 1, shown as a single space.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types
{
    public enum TransmitirProdutoParaBalanca
    {
        [Descricao("*")]
        Sim = 0,
        [Descricao(" ")]
        Nao = 1
    }
}
