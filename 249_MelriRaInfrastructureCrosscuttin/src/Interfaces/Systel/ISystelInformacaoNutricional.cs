/*
 * Systel nutrition record keyed by a long Codigo. It holds the Mgv6 fields plus four sugar and
 * lactose amounts, but not the Mgv7 serving count or high-in flags.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Systel
{
    public interface ISystelInformacaoNutricional : IRegistro
    {
        long Codigo { get; }
        int QuantidadePorcao { get; }
        UnidadePorcao UnidadePorcao { get; }
        int ParteInteiraMedidaCaseira { get; }
        /// <summary>
        /// The household measure is split into an int whole part, a ParteDecimalMedidaCaseira
        /// fraction and a MedidaCaseira unit.
        /// </summary>
        ParteDecimalMedidaCaseira ParteDecimalMedidaCaseira { get; }
        MedidaCaseira MedidaCaseira { get; }
        int ValorEnergetico { get; }
        decimal Carboidratos { get; }
        decimal Proteinas { get; }
        decimal GordurasTotais { get; }
        decimal GordurasSaturadas { get; }
        decimal GordurasTrans { get; }
        decimal FibraAlimentar { get; }
        decimal Sodio { get; }
        decimal AcucaresTotais { get; }
        decimal AcucaresAdicionados { get; }
        decimal Lactose { get; }
        decimal Galactose { get; }
    }
}
