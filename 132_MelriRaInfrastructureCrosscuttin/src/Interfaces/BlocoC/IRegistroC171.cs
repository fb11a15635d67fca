using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Fuel quantity applied per tank. QTDE carries three decimals, so 1500 litres is written as
    /// 1500.000.
    /// </summary>
    public interface IRegistroC171 : IRegistro
    {
        /// <summary>
        /// Número de identificação do Tanque (MAP)
        /// </summary>
        [Field(1)]
        string NUM_TANQUE { get; set; }

        /// <summary>
        /// Quantidade aplicada
        /// </summary>
        [Field(2, Decimals = 3)]
        decimal QTDE { get; set; }
    }
}
