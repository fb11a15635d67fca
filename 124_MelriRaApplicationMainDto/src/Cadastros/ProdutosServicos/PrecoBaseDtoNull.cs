/*
 * Null-object price: Valor reads as zero and AlteracaoPreco as a new AlteracaoPrecoDtoNull on
 * every read, regardless of values set through the inherited setters.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class PrecoBaseDtoNull : PrecoBaseDto
    {
        public override decimal Valor
        {
            get
            {
                return decimal.Zero;
            }
        }
        public override AlteracaoPrecoDto AlteracaoPreco
        {
            get
            {
                return new AlteracaoPrecoDtoNull();
            }
        }
    }
}
