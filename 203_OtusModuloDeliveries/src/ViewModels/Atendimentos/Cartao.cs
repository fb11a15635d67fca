/*
 * Describes the card payment option for a delivery, with fixed code 1 and description "Cartão"; it
 * projects nothing from its DTO.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos {
    public class Cartao : ViewModelDtoBase<EntregaDeliveryDto>, IBasePagamento {
        public Cartao() {
            Codigo = 1;
            Descricao = "Cartão";
        }

        public int Codigo { get; }

        public string Descricao { get; }

        public override void ProjectedAsViewModel() { }
    }
}
