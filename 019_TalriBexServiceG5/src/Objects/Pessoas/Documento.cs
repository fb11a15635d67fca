/*
 * Data record for a typed document (Tipo from the Types namespace) owned by the row that PessoaId
 * points to, with a number, issuer and free-text fields. Both dates are nullable and stay null
 * when unset. Nothing here keeps the Uf object and UfId in step, so callers set each one.
 */
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Objects.Ufs;
using System;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Documento
    {
        public int Id { get; set; }

        public TalriBex.ServiceG5.Types.Documento Tipo { get; set; }

        public string Numero { get; set; }

        public DateTime? DataExpedicao { get; set; }

        public string OrgaoEmissor { get; set; }

        public DateTime? DataValidade { get; set; }

        public string Categoria { get; set; }

        public string Observacao { get; set; }

        public string Serie { get; set; }

        public Uf Uf { get; set; }

        public int UfId { get; set; }

        public int PessoaId { get; set; }
    }
}
