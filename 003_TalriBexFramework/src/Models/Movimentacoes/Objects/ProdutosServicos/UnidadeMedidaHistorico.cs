using TalriBex.Database.Models;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.ProdutosServicos
{
    /// <summary>
    /// The unit of measure of an item as it stood at the movement: the saved unit's id, sigla and
    /// description. A unit that was not converted leaves all three null.
    /// </summary>
    public class UnidadeMedidaHistorico
    {
        public UnidadeMedidaHistorico(UnidadeMedidaDb unidadeMedida)
        {
            UnidadeMedidaReferencia = unidadeMedida?.ObjectId;
            Sigla = unidadeMedida?.Sigla;
            Descricao = unidadeMedida?.Descricao;
        }

        public string UnidadeMedidaReferencia { get; }
        public string Sigla { get; }
        public string Descricao { get; }
    }
}
