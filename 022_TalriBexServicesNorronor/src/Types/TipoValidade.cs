/*
 * Four-member enum whose values run from 0 to 3.
 */
namespace TalriBex.ServicesNorronor.Types
{
    public enum TipoValidade
    {
        Dias,
        Meses,
        /// <summary>
        /// These explicit values continue the implicit count, so no two members share a value.
        /// </summary>
        Kit = 2,
        Normal = 3
    }
}
