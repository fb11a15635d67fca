using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9
{
    /// <summary>
    /// Registro 9001: abertura dO bloco 9
    /// </summary>
    public interface IRegistro9001 : IRegistro
    {
        /// <summary>
        /// 02 - IND_MOV C 1 - N Fixo.
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }
    }
}
