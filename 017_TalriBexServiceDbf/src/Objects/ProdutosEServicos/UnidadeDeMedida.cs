/*
 * Unit of measure that is matched to products by Sigla.
 */
namespace TalriBex.ServiceDbf.Objects.ProdutosEServicos
{
    public class UnidadeDeMedida
    {
        public int Id { get; set; }
        public string Sigla { get; set; }
        public string Descricao { get; set; }

        /// <summary>
        /// Caller-owned counter: a counter of 4 becomes 5, and Id becomes 5.
        /// </summary>
        public void SetarId(ref int id)
        {
            id = id + 1;
            Id = id;
        }
    }
}
