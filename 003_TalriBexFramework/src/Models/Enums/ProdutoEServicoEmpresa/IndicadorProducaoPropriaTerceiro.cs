/*
 * Proprio 0 is the default, aliased by ProducaoPropria; Terceiro is 1; the labels hold P and T.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum IndicadorProducaoPropriaTerceiro
    {
        [Description("T")]
        Terceiro = 1,
        [Description("P")]
        Proprio = 0,
        ProducaoPropria = Proprio,
    }
}
