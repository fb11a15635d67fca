/*
 * Holds one text setting on the Texto base, built either from a given value or with the
 * parameterless constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class AccessKeyFNRH : Texto
    {
        /// <summary>
        /// The base receives the value along with the fixed text "Usuário".
        /// </summary>
        public AccessKeyFNRH(string valor)
            : base(valor, "Usuário")
        {
        }

        public AccessKeyFNRH()
            : base()
        {
        }
    }
}
