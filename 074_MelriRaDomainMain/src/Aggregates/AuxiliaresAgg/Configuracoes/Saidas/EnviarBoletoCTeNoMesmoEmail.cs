/*
 * Boolean switch for sending boletos in the same e-mail as the CT-e. The flag and a fixed label go
 * to the Boleano base, and the empty constructor uses Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class EnviarBoletoCTeNoMesmoEmail : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarBoletoCTeNoMesmoEmail(bool valor)
            : base(valor, "Enviar boletos no mesmo e-mail que o CT-e")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarBoletoCTeNoMesmoEmail()
        {
            Inicializar(this);
        }

        #endregion
    }
}
