/*
 * Tax base modes 0 to 3 with labels; MargemValorAgregado at 0 is the default.
 * MARGEM_VALOR_AGREGADO and Percentual alias 0, and ValorOperacao aliases 3.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum ModalidadeBaseCalculo
    {
        [Description("Margem de valor agregado (MVA)")]
        MargemValorAgregado = 0,
        [Description("Pauta")]
        Pauta = 1,
        [Description("Preço máximo tabelado")]
        PrecoTabeladoMax = 2,
        [Description("Valor da operação")]
        ValorDaOperacao = 3,
        MARGEM_VALOR_AGREGADO = MargemValorAgregado,
        Percentual = MargemValorAgregado,
        ValorOperacao = ValorDaOperacao,
    }
}
