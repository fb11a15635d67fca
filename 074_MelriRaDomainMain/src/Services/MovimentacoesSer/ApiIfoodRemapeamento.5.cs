using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Dto.Compras;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
    }
}
