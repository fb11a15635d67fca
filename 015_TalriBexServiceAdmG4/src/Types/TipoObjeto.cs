/*
 * Outro is zero, so an unset value reads as Outro.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoObjeto
    {
        Outro = 0,
        Veiculo = 1,
        Cliente = 2
    }
}
