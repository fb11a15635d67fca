/*
 * Chart-of-accounts entry with a reference-account id and code, a description, an accounting code,
 * a Tipo from the Types namespace and an active flag.
 */
using TalriBex.ServiceG5.Objects.PlanosConta;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.PlanosConta
{
    public class PlanoDeConta
    {
        public int Id { get; set; }

        public int IdContaReferencia { get; set; }

        public string CodigoContaReferencia { get; set; }

        public string Descricao { get; set; }

        public string CodigoContabil { get; set; }

        /// <summary>
        /// Always returns "Neutra", whatever Tipo holds, and has no setter.
        /// </summary>
        public string TipoPlanoConta
        {
            get { return "Neutra"; }
        }

        public TalriBex.ServiceG5.Types.TipoDoPlanoDeConta Tipo { get; set; }

        public bool Ativo { get; set; }
    }
}
