/*
 * Interest calculation kinds; JurosSimples and JurosComposto are aliases sharing values 1 and 2.
 */
namespace TalriBex.Framework.Models.Enums.Configuracoes
{
    public enum TipoCalculoJuro
    {
        Simples = 1,
        Composto = 2,
        JurosSimples = Simples,
        JurosComposto = Composto,
        ValorFixo = 3,
    }
}
