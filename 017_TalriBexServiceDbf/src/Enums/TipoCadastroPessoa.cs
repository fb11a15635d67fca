/*
 * Kinds of registration record; PessoaLista looks up the Cliente, Fornecedor and Transportadora
 * kinds when merging one document's records.
 */
namespace TalriBex.ServiceDbf.Enums {
    public enum TipoCadastroPessoa {
        Cliente = 0,
        Fornecedor = 1,
        Transportadora = 2,
        UnidadeDeMedida = 3,
        Grupo = 4,
        Marca = 5,
        ProdutoEServico = 6,
        Representante = 7
    }
}
