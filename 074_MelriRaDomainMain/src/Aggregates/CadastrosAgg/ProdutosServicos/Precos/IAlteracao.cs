namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    /// <summary>
    /// A price change for one price kind (sale or cost), as AlteracaoFactory creates it and
    /// Preco.SetarAlteracaoPreco hands it to the matching side.
    /// </summary>
    public interface IAlteracao
    {
    }
}
