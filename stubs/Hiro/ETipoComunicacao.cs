// Stand-in for Hiro.Enumeracoes.ETipoComunicacao (Hiro controller library, not served): how the
// controller is reached.
namespace Hiro.Enumeracoes
{
    public enum ETipoComunicacao
    {
        USB,
        Serial,
        TCPIP
    }
}
