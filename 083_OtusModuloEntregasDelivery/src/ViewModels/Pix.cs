/*
 * PIX payment option with fixed code 3; the cash, card, other and PIX options take codes 0 to 3,
 * and projection here copies nothing.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class Pix : ViewModelDtoBase<EntregaDeliveryDto>, IBasePagamento
    {
        public Pix()
        {
            Codigo = 3;
            Descricao = "PIX";
        }

        public override void ProjectedAsViewModel()
        {
        }

        public int Codigo { get; }
        public string Descricao { get; }
    }
}
