using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoP
{
    /// <summary>
    /// Opening record of block P. It has no child lists, and IND_MOV is read-only, supplied by the
    /// implementing class.
    /// </summary>
    public interface IRegistroP001 : IRegistro
    {        
        /// <summary>
        /// Indicador de movimento:0- Bloco com dados informados;1- Bloco sem dados informados
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }        
    }
}
