/*
 * Holds one text setting on the Texto base, built either from a given value or with the
 * parameterless constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class AccessKeyShipay : Texto
    {
        /// <summary>
        /// The base receives the value along with the fixed text "Access Key".
        /// </summary>
        public AccessKeyShipay(string valor)
            : base(valor, "Access Key")
        {
        }

        public AccessKeyShipay()
            : base()
        {
        }
    }
}
