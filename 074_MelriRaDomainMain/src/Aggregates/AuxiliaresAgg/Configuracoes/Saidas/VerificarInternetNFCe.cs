/*
 * Boolean setting built from a value plus its fixed description text. The parameterless
 * constructor leaves all initialisation to the base type's default constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class VerificarInternetNFCe : Tipos.Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VerificarInternetNFCe(bool valor)
            : base(valor, "Verificar a conexão com a internet antes de finalizar uma NFC-e")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VerificarInternetNFCe()
        {

        }
    }
}
