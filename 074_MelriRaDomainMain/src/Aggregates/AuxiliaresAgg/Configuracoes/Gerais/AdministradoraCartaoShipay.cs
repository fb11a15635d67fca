/*
 * Holds one selection setting on the Selecao base, identified by a reference and its description.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class AdministradoraCartaoShipay : Selecao
    {
        /// <summary>
        /// Both arguments go unchanged to the base, followed by the fixed text "Administradora de
        /// cartão" as the third argument.
        /// </summary>
        public AdministradoraCartaoShipay(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Administradora de cartão")
        {
        }

        public AdministradoraCartaoShipay()
            : base()
        {
        }
    }
}
