/*
 * Null-object component whose getters return zero and a fresh empty product. Setters still write
 * base storage, but reads ignore it.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Entradas.Composicoes
{
    public class ComponenteMontagemDtoNull : ComponenteMontagemDto
    {
        public override decimal QuantidadeNecessaria => 0;
        public override decimal ValorCusto => 0;
        public override ProdutoServicoEmpresaDto ProdutoServicoEmpresa => new ProdutoServicoEmpresaDtoNull();
    }
}
