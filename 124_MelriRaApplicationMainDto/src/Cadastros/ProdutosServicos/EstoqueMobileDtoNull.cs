/*
 * Stands in for a missing mobile stock entry. Its overridden getters return empty identifiers,
 * zero quantities and no fractional sale, ignoring anything assigned through the base setters.
 */
#region

using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class EstoqueMobileDtoNull : EstoqueMobileDto
    {
        public override string _type => string.Empty;
        public override string Id => string.Empty;
        public override decimal Quantidade => 0M;
        public override decimal QuantidadeSaldo => 0M;
        public override decimal QuantidadeInformada => 0M;
        public override bool PermiteVendaFracionada => false;
    }
}
