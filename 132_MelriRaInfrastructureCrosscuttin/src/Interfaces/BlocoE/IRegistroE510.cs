using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// Per-CFOP IPI consolidation. CFOP is an int, so it is meant to hold the 4-digit code.
    /// </summary>
    public interface IRegistroE510 : IRegistro
    {
        /// <summary>
        /// Código Fiscal de Operação e Prestação - Utilizar cfop de 4 dígitos
        /// </summary>
        [Ordem(2)]
        int CFOP { get; set; }

        /// <summary>
        /// Código da Situação Tributária do IPI
        /// </summary>
        [Ordem(3)]
        int CST_IPI { get; set; }

        /// <summary>
        /// Valor Contábil.
        /// </summary>
        [Ordem(4)]
        decimal VL_CONT_IPI { get; set; }

        /// <summary>
        /// Valor da Base de Cálculo do IPI.
        /// </summary>
        [Ordem(5)]
        decimal VL_BC_IPI { get; set; }

        /// <summary>
        /// Valor do Imposto.
        /// </summary>
        [Ordem(6)]
        decimal VL_IPI { get; set; }
    }
}
