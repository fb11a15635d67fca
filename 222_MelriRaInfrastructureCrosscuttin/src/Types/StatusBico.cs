/*
 * States exposed by IBico.StatusBico, with explicit values 0 to 6 and display text from
 * DescricaoAttribute. Parada is 0 and therefore the default. Some names differ from their labels;
 * for example, Inativa shows as Inativo.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Types
{
    public enum StatusBico
    {
        [DescricaoAttribute("Parado")]
        Parada = 0,
        [DescricaoAttribute("Abastecendo")]
        Abastecendo = 1,
        [DescricaoAttribute("Inativo")]
        Inativa = 2,
        [DescricaoAttribute("Solicita liberação")]
        SolicitaLiberacao = 3,
        [DescricaoAttribute("Bloqueado")]
        Bloqueada = 4,
        [DescricaoAttribute("Erro")]
        Erro = 5,
        [DescricaoAttribute("Preset")]
        Preset = 6
    }
}
