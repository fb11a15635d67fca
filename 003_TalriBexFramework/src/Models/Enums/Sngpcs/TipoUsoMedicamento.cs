/*
 * Drug use: human at 1 or veterinary at 2.
 */
namespace TalriBex.Framework.Models.Enums.Sngpcs
{
    public enum TipoUsoMedicamento
    {
        Humano = 1,
        Veterinario = 2
    }
}
