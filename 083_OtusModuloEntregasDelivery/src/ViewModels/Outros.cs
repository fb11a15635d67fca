/*
 * Catch-all payment option with fixed code 2 and its label; it keeps no state of its own and
 * copies nothing from the delivery when projected.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class Outros : ViewModelDtoBase<EntregaDeliveryDto>, IBasePagamento
    {
        public Outros()
        {
            Codigo = 2;
            Descricao = "Outros";
        }

        public override void ProjectedAsViewModel()
        {
        }

        public int Codigo { get; }
        public string Descricao { get; }
    }
}
