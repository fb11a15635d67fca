/*
 * Marks a SEF 2 file as original (0) or substitute (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum FinalidadeSef2
    {
        Original,
        Substituto
    }
}
