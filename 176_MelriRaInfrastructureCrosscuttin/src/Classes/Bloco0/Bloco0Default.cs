/*
 * Keeps the opening and closing records of block 0 and creates them through its two Criar methods,
 * the closing one taking its line count from the opening one.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;

    public class Bloco0Default : IBloco0
    {
        #region IBloco0 Members

        #region Registro0000

        public virtual IRegistro0000 Registro0000 { get; set; }

        public virtual void CriarRegistro0000()
        {
            Registro0000 = new Registro0000Default();
        }

        #endregion

        #region Registro0990

        public virtual IRegistro0990 Registro0990 { get; set; }

        /// <summary>
        /// Registro0000 must be set first, or reading its Contador throws NullReferenceException;
        /// the count is read once, at this call, so build the rest of block 0 before calling.
        /// </summary>
        public virtual void CriarRegistro0990()
        {
            Registro0990 = new Registro0990Default()
                               {
                                   QTD_LIN_0 = Registro0000.Contador
                               };
        }

        #endregion

        #endregion
    }
}
