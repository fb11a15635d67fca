/*
 * Boolean setting built from a value plus its fixed description text. The parameterless
 * constructor leaves all initialisation to the base type's default constructor, unchanged.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UtilizarRelacaoPisCofins : Tipos.Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UtilizarRelacaoPisCofins(bool valor)
            : base(valor, "Importar dados de PIS e COFINS do XML, usando CST da 'Relação PIS / COFINS entrada'")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UtilizarRelacaoPisCofins()
        {

        }
    }
}
