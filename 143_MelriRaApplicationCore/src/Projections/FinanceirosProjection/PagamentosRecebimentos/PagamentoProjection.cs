/*
 * Converts payment installments between domain entities and DTOs in both directions. Two
 * projections exist: the full one adds emission date, reference and the boleto/PIX fields, while
 * the "gestão empresarial" one keeps only the base and shared installment fields. Null input gives
 * a null-object DTO, and null collections give empty sequences. In the other direction, a DTO is
 * rebuilt as a ParcelaPagamento through a fluent factory and can be wrapped as the single
 * installment of a new Pagamento.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

using static MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas.PessoaProjection;
using static MelriRa.Application.Core.Projections.FinanceirosProjection.Contas.ContaProjection;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperIEnumerable;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos
{
    /// <summary>
    /// Static extension methods for installment-to-DTO projection and DTO-to-domain rebuilding.
    /// </summary>
    public static class PagamentoProjection
    {
        public static PagamentoDto ProjectedAsDto(this ParcelaPagamento parcelaPagamento)
        {
            // A null installment yields a PagamentoDtoNull instead of null, so callers can read
            // the result without null checks.
            if (HelperObject.IsNull(parcelaPagamento))
            {
                return new PagamentoDtoNull();
            }

            // Base entity fields are copied first; the cast relies on EntityProjection returning
            // an object of the type passed in.
            var pagamentoDto = (PagamentoDto)EntityProjection.ProjectedAsDto(new PagamentoDto(), parcelaPagamento);

            // This resolves to an overload that fills the shared installment fields into the
            // existing DTO; the payment-only fields are assigned after it.
            parcelaPagamento.ProjectedAsDto(pagamentoDto);
            pagamentoDto.DataEmissao = parcelaPagamento.DataEmissao;
            pagamentoDto.Referencia = parcelaPagamento.Referencia;
            // The three boleto/PIX fields are never null on the DTO: a null source becomes an
            // empty string.
            pagamentoDto.LinhaDigitavelBoleto = parcelaPagamento.LinhaDigitavelBoleto.ToStringEmptyWhenNull();
            pagamentoDto.CodigoBarrasBoleto = parcelaPagamento.CodigoBarrasBoleto.ToStringEmptyWhenNull();
            pagamentoDto.PixCopiaECola = parcelaPagamento.PixCopiaECola.ToStringEmptyWhenNull();

            return pagamentoDto;
        }

        public static IEnumerable<PagamentoDto> ProjectedAsCollectionDto(this IEnumerable<ParcelaPagamento> pagamentos)
        {
            // A null sequence is turned into an empty list, so Any() below cannot throw.
            var pagamentosQuery = pagamentos.ToListEmptyWhenNull();

            if (pagamentosQuery.Any())
            {
                // Select is lazy, so every enumeration of the result runs the projection again,
                // and null elements become null-object DTOs.
                return pagamentosQuery.Select(ProjectedAsDto);
            }
            else
            {
                // An empty list of the null-object type, returned through IEnumerable covariance;
                // callers only see an empty sequence.
                IEnumerable<PagamentoDto> pagamentoDtos = new List<PagamentoDtoNull>();

                return pagamentoDtos;
            }
        }

        public static PagamentoGestaoEmpresarialDto ProjectedAsGestaoEmpresarialDto(this ParcelaPagamento parcelaPagamento)
        {
            if (HelperObject.IsNull(parcelaPagamento))
            {
                return new PagamentoGestaoEmpresarialDtoNull();
            }

            // Same pattern as the full projection, without emission date, reference or boleto/PIX
            // fields.
            var pagamentoDto = (PagamentoGestaoEmpresarialDto)EntityProjection.ProjectedAsDto(new PagamentoGestaoEmpresarialDto(), parcelaPagamento);

            parcelaPagamento.ProjectedAsDto(pagamentoDto);

            return pagamentoDto;
        }

        public static IEnumerable<PagamentoGestaoEmpresarialDto> ProjectedAsGestaoEmpresarialCollectionDto(this IEnumerable<ParcelaPagamento> pagamentos)
        {
            // Null input is handled the same way as in ProjectedAsCollectionDto.
            var pagamentosQuery = pagamentos.ToListEmptyWhenNull();

            if (pagamentosQuery.Any())
            {
                return pagamentosQuery.Select(ProjectedAsGestaoEmpresarialDto);
            }
            else
            {
                // Empty result typed as the null-object DTO list, returned through covariance.
                IEnumerable<PagamentoGestaoEmpresarialDto> pagamentoDtos = new List<PagamentoGestaoEmpresarialDtoNull>();

                return pagamentoDtos;
            }
        }

        /// <summary>
        /// Wraps the rebuilt installment as the only parcela of a payment aggregate. It returns
        /// null for a null-object DTO, and also when the factory result is not a Pagamento, because
        /// of the "as" cast.
        /// </summary>
        public static Pagamento MorfarPagamento(this PagamentoDto pagamentoDto, Pessoa empresa, string nomeUsuario)
        {
            // Because of this check, Morfar below never receives a null-object DTO on this path.
            if (!pagamentoDto.Is<PagamentoDtoNull>())
            {
                return FluentFactory<PagamentoRecebimentoFactory>.Init().SetarIsPagamento(true).AdicionarParcela(Morfar(pagamentoDto, empresa, nomeUsuario)).Criar() as Pagamento;
            }

            return null;
        }

        public static ParcelaPagamento Morfar(this PagamentoDto pagamentoDto, Pessoa empresa, string nomeUsuario)
        {
            // A null-object DTO gives null. Otherwise every field is copied into the factory.
            // Nested DTOs (pessoa, espécie, centro de custo, plano de conta, conta) are rebuilt
            // through their own Morfar, and the espécie receives the same empresa and nomeUsuario.
            // The installment is always marked with SetarPagamento and SetarManual(true) whatever
            // the DTO holds, and Criar() runs only after every setter.
            return pagamentoDto.Is<PagamentoDtoNull>() ? null : FluentFactory<ParcelaFactory>.Init().SetarId(pagamentoDto.Id)
                                                                                                     .SetarAtivo(pagamentoDto.Ativo)
                                                                                                     .SetarVersao(pagamentoDto.Versao)
                                                                                                     .SetarOrdem(pagamentoDto.Ordem)
                                                                                                     .SetarDescricao(pagamentoDto.Descricao)
                                                                                                     .SetarDocumento(pagamentoDto.Documento)
                                                                                                     .SetarPessoa(pagamentoDto.Pessoa.Morfar(false))
                                                                                                     .SetarEmpresa(empresa)
                                                                                                     .SetarVencimento(pagamentoDto.DataVencimento)
                                                                                                     .SetarValor(pagamentoDto.Valor)
                                                                                                     .SetarEspeciePagamento(pagamentoDto.EspeciePagamento.Morfar(empresa, nomeUsuario))
                                                                                                     .SetarCentroCusto(pagamentoDto.CentroCusto.Morfar())
                                                                                                     .SetarPlanoConta(pagamentoDto.PlanoConta.Morfar())
                                                                                                     .SetarConta(pagamentoDto.Conta.Morfar())
                                                                                                     .SetarNomeUsuario(nomeUsuario)
                                                                                                     .SetarDataEmissao(pagamentoDto.DataEmissao)
                                                                                                     .SetarPagamento()
                                                                                                     .SetarManual(true)
                                                                                                     .SetarReferencia(pagamentoDto.Referencia)
                                                                                                     .SetarObservacao(pagamentoDto.Observacao)
                                                                                                     .SetarLinhaDigitavelBoleto(pagamentoDto.LinhaDigitavelBoleto)
                                                                                                     .SetarCodigoBarrasBoleto(pagamentoDto.CodigoBarrasBoleto)
                                                                                                     .SetarPixCopiaECola(pagamentoDto.PixCopiaECola)
                                                                                                     .Criar();
        }
    }
}
