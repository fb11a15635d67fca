/*
 * Data record for a Bico: an Ativo flag, integer Numero and PosicaoRetorno, string
 * BicoNoConcentrador, and integer ProdutoEmpresaId and TabelaPrecoId.
 */
namespace TalriBex.ServiceG5.Objects.Bicos
{
    public class Bico
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public int Numero { get; set; }
        public string BicoNoConcentrador { get; set; }
        public int PosicaoRetorno { get; set; }
        public int ProdutoEmpresaId { get; set; }
        public int TabelaPrecoId { get; set; }

    }
}
