/*
 * Medicine use: human (1) or veterinary (2). The value 0 names no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum UsoMedicamento
    {
        [Description("Humano")]
        Humano = 1,
        [Description("Veterinário")]
        Veterinario = 2,
    }
}
