/*
 * View model for a closed table. It passes no reservations, a mobile number of 0, an empty title
 * and no callbacks, so its mobile label is hidden and its commands do nothing.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;

namespace Otus.Infraestrutura.ViewModels.Restaurante.MapaMesasContas
{
    public class MesaFechadaViewModel : MesaViewModel
    {
        public MesaFechadaViewModel(long numero, bool isDelivery) : base(Enumerable.Empty<ReservaMesaDto>(), numero, 0, string.Empty, isDelivery)
        {
        }
        public override string Cor => IsDelivery ? "#db0f42" : "#3d5463";
    }
}
