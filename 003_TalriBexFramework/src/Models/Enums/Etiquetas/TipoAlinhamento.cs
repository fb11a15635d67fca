/*
 * Text alignment from left at 0 to right at 2; Esquerda is the default.
 */
namespace TalriBex.Framework.Models.Enums.Etiquetas
{
    public enum TipoAlinhamento
    {
        Esquerda = 0,
        Centro = 1,
        Direita = 2,
    }
}
