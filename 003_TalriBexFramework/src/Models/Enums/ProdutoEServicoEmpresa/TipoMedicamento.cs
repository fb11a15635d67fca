/*
 * Drug kinds 1 to 3 with labels; zero matches none, so defaults need checking.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum TipoMedicamento
    {
        [Description("Similar")]
        Similar = 1,
        [Description("Genérico")]
        Generico = 2,
        [Description("Ético ou marca")]
        EticoOuDeMarca = 3,
    }
}
