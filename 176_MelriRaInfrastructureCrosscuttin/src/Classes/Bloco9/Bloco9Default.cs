using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco9
{
    /// <summary>
    /// Creates all four block 9 records up front, so none of the properties is null after
    /// construction.
    /// </summary>
    public class Bloco9Default : IBloco9
    {
        #region Builder

        public Bloco9Default()
        {
            Registro9001 = new Registro9001Default();
            Registro9900 = new Registro9900Default();
            Registro9990 = new Registro9990Default();
            Registro9999 = new Registro9999Default();
        }

        #endregion

        #region Registros - Altere nos comentários e nos Records

        /// <summary>
        /// Registro 9001 - Abertura do Bloco 9
        /// </summary>
        public virtual IRegistro9001 Registro9001 { get; set; }

        /// <summary>
        /// Registro 9900 - Registros do Arquivo
        /// </summary>
        public virtual IRegistro9900 Registro9900 { get; set; }

        /// <summary>
        /// Registro 9990 - Encerramento do Bloco 9
        /// </summary>
        public virtual IRegistro9990 Registro9990 { get; set; }

        /// <summary>
        /// Registro 9999 - Registro de Encerramento do Arquivo
        /// </summary>
        public virtual IRegistro9999 Registro9999 { get; set; }

        #endregion
    }
}
