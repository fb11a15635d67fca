/*
 * Banco do Brasil issuing modes 1 to 6. They run from bank-issued and client-issued to bank
 * pre-issue with client completion, bank reissue or no reissue, and paperless charge.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public enum EnumTipoEmissaoBancoBrasil
    {
        [Descricao("Banco emite")]
        BancoEmite = 1,
        [Descricao("Cliente emite")]
        ClienteEmite = 2,
        [Descricao("Banco pré-emite e cliente complementa")]
        BancoPreEmiteEClienteComplementa = 3,
        [Descricao("Banco reemite")]
        BancoReemite = 4,
        [Descricao("Banco não reemite")]
        BancoNaoReemite = 5,
        [Descricao("Cobrança sem papel")]
        CobrancaSemPapel = 6,
    }
}
