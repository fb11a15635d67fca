/*
 * Module that a movement belongs to: incoming movement, outgoing movement, or registration,
 * numbered 0 to 2 with labels.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoMovimentoModulo
    {
        [Description("Movimentação de Entrada")]
        MovimentacaoEntrada = 0,
        [Description("Movimentação de Saída")]
        MovimentacaoSaida = 1,
        [Description("Cadastro")]
        Cadastro = 2,
    }
}
