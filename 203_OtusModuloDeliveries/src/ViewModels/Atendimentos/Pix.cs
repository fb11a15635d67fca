/*
 * Describes the PIX payment option for a delivery, with fixed code 3; like the card option, it
 * projects nothing from its DTO.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos {
    public class Pix : ViewModelDtoBase<EntregaDeliveryDto>, IBasePagamento {
        public Pix() {
            Codigo = 3;
            Descricao = "PIX";
        }

        public int Codigo { get; }

        public string Descricao { get; }

        public override void ProjectedAsViewModel() { }
    }
}
