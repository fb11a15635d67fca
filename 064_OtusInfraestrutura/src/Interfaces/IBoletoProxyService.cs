/*
 * Maps a RecebimentoDto to the IBoletoProxy used for it.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IBoletoProxyService
    {
        IBoletoProxy RetornarBoletoProxy(RecebimentoDto dto);
    }
}
