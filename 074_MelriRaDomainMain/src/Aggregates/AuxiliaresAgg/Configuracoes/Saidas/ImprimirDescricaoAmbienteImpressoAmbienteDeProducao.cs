/*
 * Yes/no setting for printing the area's description on the production-area ticket; its value,
 * false by default, goes to Boleano along with a fixed label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirDescricaoAmbienteImpressoAmbienteDeProducao : Boleano
    {
        public ImprimirDescricaoAmbienteImpressoAmbienteDeProducao(bool valor)
            : base(valor, "Imprimir a descrição do ambiente no impresso do ambiente de produção")
        { }

        public ImprimirDescricaoAmbienteImpressoAmbienteDeProducao()
            : this(false)
        { }
    }
}
