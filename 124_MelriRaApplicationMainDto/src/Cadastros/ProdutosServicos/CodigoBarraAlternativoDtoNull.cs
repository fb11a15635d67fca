/*
 * Null-object variant whose getters always return empty and zero. The setters come from the base,
 * so they store values these getters never read.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class CodigoBarraAlternativoDtoNull : CodigoBarraAlternativoDto
    {
        public override string CodigoBarras { get { return string.Empty; } }
        public override int FatorConversaoVenda { get { return 0; } }
    }
}
