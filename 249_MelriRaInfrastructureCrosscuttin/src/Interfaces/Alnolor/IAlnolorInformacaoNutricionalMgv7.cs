/*
 * Alnolor nutrition record with the Mgv6 fields plus sugars, lactose, galactose, servings per
 * package and three high-in flags. It does not extend the Mgv6 interface, so the two are separate
 * contracts.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor
{
    public interface IAlnolorInformacaoNutricionalMgv7 : IRegistro
    {
        long Codigo { get; }
        int QuantidadePorcao { get; }
        UnidadePorcao UnidadePorcao { get; }
        int ParteInteiraMedidaCaseira { get; }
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
        /// <summary>
        /// The serving count is exposed next to a flag asking for automatic calculation. Both are
        /// plain values, and which applies is left to the consumer.
        /// </summary>
        int PorcoesPorEmbalagem { get; }
        bool CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem { get; }
        bool AltoEmAcucarAdicionado { get; }
        bool AltoEmGorduraSaturada { get; }
        bool AltoEmSodio { get; }
    }
}
