/*
 * Two-way direction: Esquerda (0) or Direita (1), without display texts.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum Direcao
    {
        Esquerda = 0,
        
        Direita = 1
    }
}
