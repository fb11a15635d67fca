/*
 * Boleano setting whose valued constructor forwards the flag and the label "Atualizar NCM e CEST
 * dos produtos" to the base type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class AtualizarNcmCestImportarXml : Boleano
    {
        public AtualizarNcmCestImportarXml(bool valor) : base(valor, "Atualizar NCM e CEST dos produtos") { }

        /// <summary>
        /// The parameterless form lets base() run first, then passes this instance to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public AtualizarNcmCestImportarXml() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
