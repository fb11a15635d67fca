/*
 * Turns a TipoOperacao into a bool: true only for Desconto, false for every other value.
 */
using TalriBex.Framework.Models.Enums.TabelasPreco;

namespace TalriBex.Framework.Projections.TabelasPreco
{
    public static class TipoOperacaoProjection
    {
        public static bool Morfar(this TipoOperacao tipoOperacao)
        {
            return tipoOperacao == TipoOperacao.Desconto;
        }
    }
}
