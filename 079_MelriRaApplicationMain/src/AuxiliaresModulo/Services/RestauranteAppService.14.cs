using MelriRa.Application.Core.Contracts.AuxiliaresModulo;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
    }
}
