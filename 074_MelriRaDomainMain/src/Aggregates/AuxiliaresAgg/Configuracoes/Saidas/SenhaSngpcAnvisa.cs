/*
 * Password setting derived from Senha for SNGPC file transmission, adding a check on whether a
 * password is present.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SenhaSngpcAnvisa : Senha
    {
        public SenhaSngpcAnvisa(string valor) : base(valor, "Senha para transmissão do arquivo (SNGPC)")
        {
        }
        /// <summary>
        /// True only when the inherited Valor is neither null nor empty; a default instance reports
        /// false because its value is string.Empty.
        /// </summary>
        public virtual bool Valido
        {
            get
            {
                return !string.IsNullOrEmpty(Valor);
            }
        }
        public SenhaSngpcAnvisa() : base(string.Empty, "Senha para transmissão do arquivo (SNGPC)")
        {
        }
    }
}
