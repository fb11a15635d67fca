/*
 * Classifies a fuel pump as mechanical, electronic or electromechanical.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IdentificadorDoTipoDeBomba
    {
        Mecanica,
        Eletronica,
        EletroMecanica
    }
}
