/*
 * The values are explicit: Sim is 1 and Nao is 0, so default is Nao.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types
{
    public enum ImprimirDataValidadeOuDataEmbalagemNaEtiqueta
    {
        Sim = 1,
        Nao = 0
    }
}
