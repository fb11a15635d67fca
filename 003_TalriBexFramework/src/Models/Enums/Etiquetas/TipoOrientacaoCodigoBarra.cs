/*
 * Barcode orientation from 0 to 3, each with a Portuguese Description label; Normal, at 0, is also
 * the type's default value.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Etiquetas
{
    public enum TipoOrientacaoCodigoBarra
    {
        [Description("Normal")]
        Normal = 0,
        [Description("Cabeça para baixo")]
        CabecaParaBaixo = 1,
        [Description("Rotacionado para a esquerda")]
        Esquerda = 2,
        [Description("Rotacionado para a direita")]
        Direita = 3,
    }
}
