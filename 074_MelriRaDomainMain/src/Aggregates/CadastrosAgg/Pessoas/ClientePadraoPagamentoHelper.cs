/*
 * Extension methods on Pessoa that return the client's own account or payment species when it has
 * a usable one. Otherwise they return the default that the caller passes in.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public static class ClientePadraoPagamentoHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Conta ObterContaPadraoCliente(this Pessoa pessoa, IContaRepositoryRead contaRepositoryRead, Conta contaPadrao)
        {
            Conta contaCliente;

            // A null pessoa, missing Cliente data or a default/empty ContaReferencia returns the
            // default without querying the repository.
            if (pessoa == null || pessoa.Cliente == null || HelperObjectId.IsDefaultOrEmpty(pessoa.Cliente.ContaReferencia))
            {
                return contaPadrao;
            }

            contaCliente = contaRepositoryRead.GetById(pessoa.Cliente.ContaReferencia);

            // An account that is found but inactive is treated like a missing one and also falls
            // back to contaPadrao.
            if (HelperObject.IsNotNull(contaCliente) && contaCliente.Ativo)
            {
                return contaCliente;
            }

            return contaPadrao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EspeciePagamento ObterEspeciePagamentoPadraoCliente(this Pessoa pessoa, EspeciePagamento especiePadrao)
        {
            EspeciePagamento especiePagamentoCliente;

            // Codes of zero or below, such as the unset 0, skip the lookup. For example, code 3 is
            // looked up through ObterEspeciePagamentoPorCodigo and falls back only if
            // HelperObject.IsNotNull rejects the result.
            if (pessoa == null || pessoa.Cliente == null || pessoa.Cliente.CodigoEspeciePagamento <= 0)
            {
                return especiePadrao;
            }

            especiePagamentoCliente = EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(pessoa.Cliente.CodigoEspeciePagamento);

            if (HelperObject.IsNotNull(especiePagamentoCliente))
            {
                return especiePagamentoCliente;
            }

            return especiePadrao;
        }
    }
}
