/*
 * Two copy directions, with right-to-left as 0 and left-to-right as 1.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum Sentido
    {
        CopiarDaDireitaParaEsquerda,
        CopiarDaEsquerdaParaDireita
    }
}
