using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco1;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco1
{
    /// <summary>
    /// Holds the opening and closing records of block 1; both start null until their Criar methods
    /// run.
    /// </summary>
    public class Bloco1Default : IBloco1
    {
        #region Registros - Altere nos comentários e nos Records

        /// <summary>
        /// Registro 1001 - Abertura do Bloco 1
        /// </summary>
        public virtual IRegistro1001 Registro1001 { get; set; }
        /// <summary>
        /// Cria um Registro 1001
        /// </summary>
        public virtual void CriarRegistro1001()
        {
            Registro1001 = new Registro1001Default();
        }

        /// <summary>
        /// Registro 1990 - Encerramento do Bloco 1
        /// </summary>
        public virtual IRegistro1990 Registro1990 { get; set; }
        /// <summary>
        /// Cria um Registro 1990
        /// </summary>
        public virtual void CriarRegistro1990()
        {
            // CriarRegistro1001 must run first; otherwise Registro1001 is null here and this
            // throws. The count is taken at this moment, so records added later are not included.
            Registro1990 = new Registro1990Default { QTD_LIN_1 = Registro1001.Contador };
        }
        
        #endregion
    }
}
