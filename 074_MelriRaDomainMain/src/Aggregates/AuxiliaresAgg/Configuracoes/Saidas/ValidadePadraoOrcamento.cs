/*
 * Integer setting built from a value plus its fixed description text. The parameterless
 * constructor leaves initialisation to the base default constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ValidadePadraoOrcamento : Tipos.Inteiro
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidadePadraoOrcamento(int valor)
            : base(valor, "Dias de validade do orçamento")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidadePadraoOrcamento()
        {

        }
    }
}
