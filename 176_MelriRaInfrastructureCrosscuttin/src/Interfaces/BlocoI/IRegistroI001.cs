using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoI
{
    /// <summary>
    /// Opening record of block I. It has no child lists, so IND_MOV is read-only and supplied by
    /// the implementing class.
    /// </summary>
    public interface IRegistroI001 : IRegistro
    {
        /// <summary>
        /// Indicador de movimento:0- Bloco com dados informados;1- Bloco sem dados informados
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }
    }
}
