/*
 * Yes/no setting for printing the item code on the production-area ticket; Boleano takes the value
 * and fixed label, and the empty constructor picks false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirCodigoItemImpressoAmbienteDeProducao : Boleano
    {
        public ImprimirCodigoItemImpressoAmbienteDeProducao(bool valor)
            : base(valor, "Imprimir o código do item no impresso do ambiente de produção")
        { }

        public ImprimirCodigoItemImpressoAmbienteDeProducao()
            : this(false)
        { }
    }
}
