/*
 * Selecao setting whose two-string constructor forwards referencia and descricaoReferencia to the
 * base with a fixed label about the e-mail template for the service-order delivery receipt.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailComprovanteEntrega : Selecao
    {
        public ModeloEmailComprovanteEntrega(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para Comprovante de entrega da ordem de serviço") { }

        /// <summary>
        /// The empty constructor calls base() and then passes the instance to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public ModeloEmailComprovanteEntrega() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
