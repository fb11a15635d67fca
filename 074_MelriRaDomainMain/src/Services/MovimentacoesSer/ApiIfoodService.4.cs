namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
    using MelriRa.Infrastructure.Crosscutting.Logging;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;

    public partial class ApiIfoodService : IDisposable
    {
    }
}
