/*
 * Object kind: serial at 0, the default, or vehicle at 1.
 */
namespace TalriBex.Framework.Models.Enums.Objetos
{
    public enum TipoObjeto
    {
        Serial = 0,
        Veiculo = 1,
    }
}
