/*
 * Decimal setting type with only a parameterless constructor, leaving its value and description to
 * the base.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ValorEstipuladoSolicitarClienteDocumentoFiscal : Tipos.Decimal
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValorEstipuladoSolicitarClienteDocumentoFiscal()
        {

        }
    }
}
