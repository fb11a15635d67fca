/*
 * Lists module kinds with non-contiguous values 10, 11 and 29, so the numbers cannot serve as
 * indexes.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.CampoPersonalizado
{
    public enum TipoModulo
    {
        [Description("Pessoa")]
        Pessoas = 10,
        [Description("Produto ou Serviço")]
        ProdutosEServicos = 11,
        [Description("Objeto")]
        Objetos = 29,
    }
}
