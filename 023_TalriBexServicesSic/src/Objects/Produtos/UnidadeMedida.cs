/*
 * Unit of measure identified by Id; ProdutoServico compares Sigla exactly with a product's
 * Pro_unidade and stores this Id, or 0 when nothing matches.
 */
namespace TalriBex.ServicesSic.Objects.Produtos
{
    public class UnidadeMedida
    {
        #region [ Construtores ]

        public UnidadeMedida(int id, string descricao, string sigla)
        {
            Id = id;
            Descricao = descricao;
            Sigla = sigla;
        }

        #endregion

        #region [ Propriedades ]

        public int Id { get; set; }
        public string Descricao { get; set; }
        public string Sigla { get; set; }

        #endregion
    }
}
