using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C001: abertura do bloco C
    /// </summary>
    public interface IRegistroC001 : IRegistro
    {
        /// <summary>
        /// 02 - IND_MOV C 1 - N Indicador de movimento:
        /// 0- Bloco com dados informados;
        /// 1- Bloco sem dados informados.
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }

        /// <summary>
        /// Establishment records of block C. This is a settable list, so a caller may replace it
        /// completely.
        /// </summary>
        List<IRegistroC010> RegistroC010 { get; set; }

        /// <summary>
        /// Returns a new establishment record. Its signature does not say whether the record is
        /// also added to RegistroC010.
        /// </summary>
        IRegistroC010 CriarRegistroC010();

        /// <summary>
        /// Appends an establishment record to RegistroC010.
        /// </summary>
        void AdicionarRegistroC010(IRegistroC010 registroC010);
    }
}
