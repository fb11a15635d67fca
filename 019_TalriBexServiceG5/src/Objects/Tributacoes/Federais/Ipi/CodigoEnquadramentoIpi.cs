/*
 * Holds a CodigoEnquadramentoIpi row: key, numeric code, description and a
 * CodigoDeEnquadramentoLegalDoIpiGrupoCst group value.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi
{
    public class CodigoEnquadramentoIpi
    {
        public int Id { get; set; }
        /// <summary>
        /// Codigo is a separate property from Id, so lookups by code should not use the key.
        /// </summary>
        public int Codigo { get; set; }
        public CodigoDeEnquadramentoLegalDoIpiGrupoCst GrupoCst { get; set; }
        public string Descricao { get; set; }
    }
}
