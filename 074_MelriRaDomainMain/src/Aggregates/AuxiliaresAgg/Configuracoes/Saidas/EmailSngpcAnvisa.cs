/*
 * Text setting for the e-mail address the SNGPC file is transmitted to, with Valido reporting
 * whether any address is set.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class EmailSngpcAnvisa : Texto
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailSngpcAnvisa(string valor)
            : base(valor, "E-mail para transmissão do arquivo (SNGPC)")
        {
        }

        #endregion
        #region Métodos/Propriedades

        /// <summary>
        /// True when Valor is neither null nor empty; whitespace still counts, so " " yields true
        /// and "" yields false. The property is virtual, so subclasses may redefine the check.
        /// </summary>
        public virtual bool Valido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return !string.IsNullOrEmpty(this.Valor);
            }
        }

        #endregion
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailSngpcAnvisa()
        {
            Inicializar(this);
        }

        #endregion
    }
}
