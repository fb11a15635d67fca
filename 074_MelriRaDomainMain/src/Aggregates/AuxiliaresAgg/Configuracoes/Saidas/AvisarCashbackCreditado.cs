/*
 * Boolean setting built from a value plus its fixed description text. The parameterless
 * constructor leaves all initialisation to the base type's default constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class AvisarCashbackCreditado : Tipos.Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AvisarCashbackCreditado(bool valor)
            : base(valor, "Avisar o cliente quando ele receber cashback em uma compra")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AvisarCashbackCreditado()
        {

        }
    }
}
