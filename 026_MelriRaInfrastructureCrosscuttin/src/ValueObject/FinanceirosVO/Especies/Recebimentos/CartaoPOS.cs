namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// A card paid on a POS terminal apart from the till.
    /// </summary>
    public class CartaoPOS : Cartao
    {
        public CartaoPOS()
        {
            Codigo = 4;
            Descricao = "Cartão POS";
        }
    }
}
