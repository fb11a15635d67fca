using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// FCP amounts for the analytical combination: the own operation, tax substitution, and the
    /// amount previously retained. All three are non-nullable and written with two decimals, so a
    /// zero still produces 0.00.
    /// </summary>
    public interface IRegistroC191 : IRegistro
    {
        /// <summary>
        /// Valor do Fundo de Combate à Pobreza (FCP) da Operação Própria
        /// </summary>
        [Field(1, Decimals=2)]
        decimal VL_FCP_OP { get; set; } 

        /// <summary>
        /// Valor do FCP da substituição tributária
        /// </summary>
        [Field(2, Decimals = 2)]
        decimal VL_FCP_ST { get; set; } 

        /// <summary>
        /// Valor do FCP Retido Anteriormente por ST
        /// </summary>
        [Field(3, Decimals = 2)]
        decimal VL_FCP_RET { get; set; }                                                      
    }
}
