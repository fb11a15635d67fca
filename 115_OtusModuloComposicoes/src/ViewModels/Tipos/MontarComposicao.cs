/*
 * Assembles units: the quantity must not exceed what is available, and each component's stock
 * drops by what the units need.
 */
using MelriRa.Application.Main.Dto.Entradas.Composicoes;

namespace Otus.Modulo.Composicoes.ViewModels.Tipos
{
    public class MontarComposicao : ManutencaoViewModel
    {
        public override bool ConsegueProcessar(decimal quantidadeDisponivel = decimal.Zero, decimal quantidadeMontada = decimal.Zero)
        {
            return quantidadeDisponivel >= QuantidadeAAlterar && base.ConsegueProcessar();
        }

        public override decimal Processar(ComposicaoMontagemDto dto)
        {
            foreach (var componenteMontagem in dto.Componentes)
            {
                // For 3 units with a component needing 2 per unit, that component loses 6. The
                // method returns +3 for the composed product.
                componenteMontagem.ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade -= (QuantidadeAAlterar * componenteMontagem.QuantidadeNecessaria);
            }

            return QuantidadeAAlterar;
        }
    }
}
