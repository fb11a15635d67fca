/*
 * Marks a remittance or return file as production at 1 or test at 2.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Enums
{
    public enum FinalidadeArquivoRemessaRetorno
    {
        [Descricao("Produção")]
        Producao = 1,
        [Descricao("Teste")]
        Teste = 2
    }
}
