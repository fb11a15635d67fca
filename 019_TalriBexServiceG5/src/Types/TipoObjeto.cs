/*
 * Object kind: other (0, the default) or vehicle (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoObjeto
    {
        Outro = 0,
        Veiculo = 1,
    }
    
}
