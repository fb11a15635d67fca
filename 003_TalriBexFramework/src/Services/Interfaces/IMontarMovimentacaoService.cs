/*
 * Declares one async call that builds and saves movimentacoes together, driven by a
 * usarIdMovimentacao flag.
 */
using System.Threading.Tasks;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarMovimentacaoService
    {
        Task MontarSalvarListaMovimentacoes(bool usarIdMovimentacao);
    }
}
