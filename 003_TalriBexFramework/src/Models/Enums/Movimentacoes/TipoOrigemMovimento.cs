/*
 * Movement origin: Entrada 0 or Saida 1, with three aliases.
 */
namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoOrigemMovimento
    {
        Entrada = 0,
        Saida = 1,
        NfEntrada = Entrada,
        NfSaida = Saida,
        Emitida = Saida,
    }
}
