/*
 * Four print orientations with explicit values 0 to 3, each with a readable Portuguese
 * Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Rotacao
    {
        [Description("Normal")]
        Normal = 0,
        [Description("Rotação a esquerda")]
        Esquerda = 1,
        [Description("Rotação a direita")]
        Direita = 2,
        [Description("Cabeça para baixo")]
        CabecaParaBaixo = 3
    }
}
