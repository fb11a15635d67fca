using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG
{
    /// <summary>
    /// Abertura do Bloco G
    /// </summary>
    public interface IRegistroG001 : IRegistro
    {
        /// <summary>
        /// Indicador de movimento.
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }

        /// <summary>
        /// Single G110 child. It is null until CriarRegistroG110 is called, unless it is set
        /// directly.
        /// </summary>
        [Ordem(3)]
        IRegistroG110 RegistroG110 { get; set; }

        /// <summary>
        /// Returns the new G110 so that the caller can fill it in.
        /// </summary>
        IRegistroG110 CriarRegistroG110();
    }
}
