/*
 * Portfolio codes 1, 2, 4, 5 and 6. Each carries a Descricao attribute with display text, which
 * code reads through reflection on the enum field rather than from the member name.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasNordeste
    {
        [Attribute.Descricao("Cobrança Simples Escritural - Boleto Emitido Pelo Banco")]
        CobrancaSimplesEscrituralBoletoEmitidoPeloBanco = 1,

        [Attribute.Descricao("Cobrança Vinculada – Boleto Emitido Pelo Banco")]
        CobrancaVinculadaBoletoEmitidoPeloBanco = 2,
        
        /// <summary>
        /// No member has the value 3, so casting 3 gives an unnamed value with no description.
        /// </summary>
        [Attribute.Descricao("Cobrança Simples - Boleto Emitido Pelo Cliente")]
        CobrancaSimplesBoletoEmitidoPeloCliente = 4,

        [Attribute.Descricao("Cobrança Vinculada - Boleto Emitido Pelo Cliente")]
        CobrancaVinculadaBoletoEmitidoPeloCliente = 5,
        
        [Attribute.Descricao("Cobrança Simplificada (Sem Registro)")]
        CobrancaSimplificadaSemRegistro = 6
    }
}
