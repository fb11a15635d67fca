using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA
{
    /// <summary>
    /// Registro A001: abertura do bloco A
    /// </summary>
    public interface IRegistroA001 : IRegistro
    {
        /// <summary>
        /// 02 - IND_MOV C 1 - N Fixo.
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }
        
        /// <summary>
        /// Establishment records of block A. This is a settable list, so a caller may replace it
        /// completely, and the list itself may then be null.
        /// </summary>
        List<IRegistroA010> RegistroA010 { get; set; }
        
        /// <summary>
        /// Returns a new establishment record. Its signature does not say whether the record is
        /// also placed in RegistroA010.
        /// </summary>
        IRegistroA010 CriarRegistroA010();

        /// <summary>
        /// Appends an establishment record to RegistroA010 under this opening record.
        /// </summary>
        void AdicionarRegistroA010(IRegistroA010 registroA010);
    }
}
