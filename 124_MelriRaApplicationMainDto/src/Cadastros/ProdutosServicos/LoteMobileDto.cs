/*
 * Lot record with its number, its manufacturing and expiry dates held as plain strings, a blocked
 * flag and a nested stock object.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    using NullGuard;

#nullable disable

    /// <summary>
    /// The attribute asks NullGuard to check arguments, return values and properties, while the
    /// null! initializers leave every string and Estoque null until assigned.
    /// </summary>
    [NullGuard(ValidationFlags.Arguments | ValidationFlags.ReturnValues | ValidationFlags.Properties)]
    public class LoteMobileDto
    {
        public string Id { get; set; } = null!;
        public string Numero { get; set; } = null!;
        public string DataFabricacao { get; set; } = null!;
        public string DataValidade { get; set; } = null!;
        public bool Bloqueado { get; set; }
        public EstoqueMobileDto Estoque { get; set; } = null!;
    }
}
