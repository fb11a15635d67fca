using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using NClone;
using DevExpress.XtraPrinting;
using MoreLinq;
using MelriRa.Infrastructure.Crosscutting.Farmacia;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
    }
}
