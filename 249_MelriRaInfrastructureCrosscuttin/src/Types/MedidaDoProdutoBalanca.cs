/*
 * The Descricao text is the one-letter code that Elgin.Layout and Filizola.Layout look up: "P" or
 * "U".
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types
{
    public enum MedidaDoProdutoBalanca
    {
        [Descricao("P")]
        Peso = 0,
        [Descricao("U")]
        Unidade = 1
    }
}
