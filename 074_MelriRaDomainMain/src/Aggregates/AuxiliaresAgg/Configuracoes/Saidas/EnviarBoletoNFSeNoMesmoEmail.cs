/*
 * Boolean switch for sending boletos in the same e-mail as the NFS-e. A supplied flag goes with
 * its label to Boleano; without a flag, Inicializar is called.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class EnviarBoletoNFSeNoMesmoEmail : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarBoletoNFSeNoMesmoEmail(bool valor)
            : base(valor, "Enviar boletos no mesmo e-mail que a NFS-e")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarBoletoNFSeNoMesmoEmail()
        {
            Inicializar(this);
        }

        #endregion
    }
}
