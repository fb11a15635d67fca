using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// Registro D001: Abertura do bloco D
    /// </summary>
    public interface IRegistroD001 : IRegistro
    {
        /// <summary>
        /// 02 - IND_MOV C 1 - N Indicador de movimento:
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }

        /// <summary>
        /// Establishment records of block D. This is a settable list, so a caller may replace it
        /// completely.
        /// </summary>
        List<IRegistroD010> RegistroD010 { get; set; }

        /// <summary>
        /// Returns a new establishment record. Its signature does not say whether the record is
        /// also added to RegistroD010.
        /// </summary>
        IRegistroD010 CriarRegistroD010();

        /// <summary>
        /// Appends an establishment record to RegistroD010.
        /// </summary>
        void AdicionarRegistroD010(IRegistroD010 registroD010);
    }
}
