/*
 * Boolean switch for sending boletos in the same e-mail as the NF-e. Passing a flag stores it with
 * a fixed label, and the parameterless constructor hands off to Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class EnviarBoletoNFeNFCeNoMesmoEmail : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarBoletoNFeNFCeNoMesmoEmail(bool valor)
            : base(valor, "Enviar boletos no mesmo e-mail que a NF-e")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarBoletoNFeNFCeNoMesmoEmail()
        {
            Inicializar(this);
        }

        #endregion
    }
}
