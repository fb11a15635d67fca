/*
 * A digital-wallet payment kind, built here with code 24 and "Carteira digital", that stores a
 * type, a network, an authorization code and a person.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public partial class EspeciePagamentoCarteiraDigital : EspeciePagamento, IEspecieAdministradoraCartao
    {
        public EspeciePagamentoCarteiraDigital(
            string tipo,
            string rede,
            string codigoAutorizacaoTransacao,
            Pessoa pessoa)
            : base(new MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos.CarteiraDigital(), 24, "Carteira digital",true)
        {
            // A null or empty tipo falls back to rede. For example, ("", "RedeA") gives Tipo
            // "RedeA".
            Tipo = string.IsNullOrEmpty(tipo) ? rede : tipo;
            Rede = rede;
            CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
            Pessoa = pessoa;
        }
    }
}
