/*
 * Alnolor nutrition record keyed by a long Codigo: serving size and unit, household measure,
 * energy as an int and nutrient amounts as decimals.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor
{
    public interface IAlnolorInformacaoNutricionalMgv6 : IRegistro
    {
        long Codigo { get; }
        int QuantidadePorcao { get; }
        UnidadePorcao UnidadePorcao { get; }
        int ParteInteiraMedidaCaseira { get; }
        /// <summary>
        /// The fraction adds to the whole part. For example, 1 with Meio reads as "1" plus "1/2".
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
    }
}
