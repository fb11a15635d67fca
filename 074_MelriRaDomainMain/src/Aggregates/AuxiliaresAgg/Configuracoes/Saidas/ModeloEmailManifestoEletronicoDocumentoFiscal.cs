/*
 * Selecao setting whose constructor forwards referencia, descricaoReferencia and the label "Modelo
 * de e-mail para MDF-e" to the base type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailManifestoEletronicoDocumentoFiscal : Selecao
    {
        public ModeloEmailManifestoEletronicoDocumentoFiscal(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para MDF-e") { }

        /// <summary>
        /// The parameterless path runs base() before handing this object to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public ModeloEmailManifestoEletronicoDocumentoFiscal() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
