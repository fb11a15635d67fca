/*
 * Per-company service data with ids for municipal taxation and for its sector.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class ServicoEmpresa
    {
        public int Id { get; set; }

        public int TributacaoMunicipalId { get; set; }

        public int SetorId { get; set; }
    }
}
