/*
 * Card payment option for a delivery, with fixed code 1 and its label; unlike the cash option, it
 * copies nothing from the delivery when projected.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class Cartao : ViewModelDtoBase<EntregaDeliveryDto>, IBasePagamento
    {
        public Cartao()
        {
            Codigo = 1;
            Descricao = "Cartão";
        }

        public override void ProjectedAsViewModel()
        {
        }

        public int Codigo { get; }
        public string Descricao { get; }
    }
}
