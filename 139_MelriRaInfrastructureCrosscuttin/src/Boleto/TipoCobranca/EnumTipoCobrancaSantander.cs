/*
 * Santander charge types. Values 1, 3 and 4 are simple, pledged and discounted, while 5 and 6 are
 * the registered quick variants of simple and pledged.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaSantander
    {
        [Descricao("Cobrança Simples (Sem Registro e Eletrônica com Registro)")]
        CobrancaSimples = 1,
        [Descricao("Cobrança Caucionada (Eletrônica com Registro e Convencional com Registro)")]
        CobrancaCaucionada = 3,
        [Descricao("Cobrança Descontada (Eletrônica com Registro)")]
        CobrancaDescontada = 4,
        /// <summary>
        /// Value 2 is left unassigned.
        /// </summary>
        [Descricao("Cobrança Simples (Rápida com Registro)")]
        CobrancaSimplesComRegistro = 5,
        [Descricao("Cobrança Caucionada (Rápida com Registro)")]
        CobrancaCaucionadaComRegistro = 6
    }
}
