namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Data.Core;

    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
    {
    }
}
