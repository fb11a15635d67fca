/*
 * Returns an IBoletoProxy for a bank-slip receivable installment, given the company Pessoa and the
 * other Pessoa involved.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;

namespace MelriRa.Domain.Main.Services.FinanceiroSer.Interfaces
{
    public interface IBoletoProxyService
    {
        IBoletoProxy RetornarBoletoProxy(ParcelaRecebimentoBoleto parcela, Pessoa empresa, Pessoa pessoa);
    }
}
