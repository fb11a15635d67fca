/*
 * Describes the catch-all "Outros" payment option for a delivery, with fixed code 2; it projects
 * nothing from its DTO and holds no state.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos {
    public class Outros : ViewModelDtoBase<EntregaDeliveryDto>, IBasePagamento {
        public Outros() {
            Codigo = 2;
            Descricao = "Outros";
        }

        public int Codigo { get; }

        public string Descricao { get; }

        public override void ProjectedAsViewModel() { }
    }
}
