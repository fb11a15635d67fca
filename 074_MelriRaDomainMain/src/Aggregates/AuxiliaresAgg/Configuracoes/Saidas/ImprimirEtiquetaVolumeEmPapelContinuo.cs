/*
 * Boleano setting whose valued constructor passes the flag and a label about printing volume
 * labels on 10 cm x 10 cm continuous paper.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirEtiquetaVolumeEmPapelContinuo : Boleano
    {
        public ImprimirEtiquetaVolumeEmPapelContinuo(bool valor) : base(valor, "Imprimir etiqueta de volumes em papel contínuo (10 cm x 10 cm)") { }

        /// <summary>
        /// Parameterless construction completes base() before this instance is handed to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public ImprimirEtiquetaVolumeEmPapelContinuo() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
