/*
 * Undoes assemblies: each component gets its stock back, and the composed product's change comes
 * out negative.
 */
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Composicoes.ViewModels.Tipos
{
    public class DesmontarComposicao : ManutencaoViewModel
    {
        public override bool ConsegueProcessar(decimal quantidade = decimal.Zero, decimal quantidadeMontada = decimal.Zero)
        {
            // Also requires a positive quantity from the base check. For example, with 3 assembled
            // units, asking for 4 fails.
            return QuantidadeAAlterar <= quantidadeMontada && base.ConsegueProcessar();
        }

        public override decimal Processar(ComposicaoMontagemDto dto)
        {
            foreach (var componenteMontagem in dto.Componentes)
            {
                componenteMontagem.ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade += (QuantidadeAAlterar * componenteMontagem.QuantidadeNecessaria);
            }

            // With QuantidadeAAlterar 3 and a component needing 2 per unit, that component gains 6
            // and the method returns -3.
            return QuantidadeAAlterar * decimal.MinusOne;
        }
    }
}
