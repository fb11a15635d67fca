/*
 * Banrisul charge type with one member whose value is set to 8, not 1.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaBanrisul
    {
        [Descricao("Cobrança Credenciada Banrisul - CCB")]
        CobrancaCredenciadaBanrisulCcbSimples = 8
    }
}
