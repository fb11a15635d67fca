/*
 * Transmission types: remittance-and-return file exchange at 1 and DePagar at 2, each with a
 * Descricao.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoTransmissao
{
    public enum EnumTipoTransmissaomissao
    {
        [Descricao("Remessa e retorno")]
        RemessaRetorno = 1,
        [Descricao("DePagar")]
        DePagar = 2
    }
}
