/*
 * Nordeste charge types start at 0, so default(EnumTipoCobrancaNordeste) and an unset field of
 * this type both equal CobrancaSimplesEscrituralBoletoEmitidoPeloBanco.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaNordeste
    {
        /// <summary>
        /// Values 0 to 3 split on simple versus linked charge, and on whether the bank or the
        /// client issues the boleto; 4 is the unregistered option.
        /// </summary>
        [Descricao("Cobrança Simples Escritural - Boleto Emitido Pelo Banco")]
        CobrancaSimplesEscrituralBoletoEmitidoPeloBanco = 0,
        [Descricao("Cobrança Vinculada – Boleto Emitido Pelo Banco")]
        CobrancaVinculadaBoletoEmitidoPeloBanco = 1,
        [Descricao("Cobrança Simples - Boleto Emitido Pelo Cliente")]
        CobrancaSimplesBoletoEmitidoPeloCliente = 2,
        [Descricao("Cobrança Vinculada - Boleto Emitido Pelo Cliente")]
        CobrancaVinculadaBoletoEmitidoPeloCliente = 3,
        [Descricao("Cobrança Simplificada (Sem Registro)")]
        CobrancaSimplificadaSemRegistro = 4
    }
}
