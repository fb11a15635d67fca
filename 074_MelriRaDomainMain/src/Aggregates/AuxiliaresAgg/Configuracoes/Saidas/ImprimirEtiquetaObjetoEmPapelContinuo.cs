/*
 * Yes/no setting for printing object labels on continuous paper; Boleano gets the value and fixed
 * label, and it defaults to false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirEtiquetaObjetoEmPapelContinuo : Boleano
    {
        public ImprimirEtiquetaObjetoEmPapelContinuo(bool valor)
            : base(valor, "Imprimir a etiqueta do objeto em papel contínuo")
        { }

        public ImprimirEtiquetaObjetoEmPapelContinuo()
            : this(false)
        { }
    }
}
