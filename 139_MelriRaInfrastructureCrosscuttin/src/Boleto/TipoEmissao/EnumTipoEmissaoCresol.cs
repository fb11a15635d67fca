/*
 * Cresol issuing: bank issues and processes registration at 1; client issues and bank processes
 * registration at 2.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public enum EnumTipoEmissaoCresol
    {
        [Descricao("Banco emite e processa registro.")]
        BancoEmiteEProcessa = 1,
        [Descricao("Cliente emite e banco processa registro.")]
        ClienteEmiteEBancoProcessa = 2
    }
}
