/*
 * Flattens a person's financial summary into PessoaOutrasInformacoesDto. It carries the
 * receivable, received, overdue and corrected amounts, the credit limit with its remaining
 * balance, the payables, the accumulated product history and the owning person. Only the
 * entity-to-DTO direction exists here; there is no Morfar counterpart.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class PessoaOutrasInformacoesProjection
    {
        public static PessoaOutrasInformacoesDto ProjectedAsDto(this PessoaOutrasInformacoes pessoaOutrasInformacoes)
        {
            // Monetary fields are copied as they stand. The product history and the person are
            // handed to their own projection extensions, so those extensions decide how nulls are
            // handled.
            return new PessoaOutrasInformacoesDto
            {
                HistoricoAcumuladoProduto = pessoaOutrasInformacoes.HistoricoAcumuladoProduto
                    .ProjectedAsCollectionAcumuladoProdutoDto(),

                ValorReceber = pessoaOutrasInformacoes.ValorReceber,
                ValorRecebido = pessoaOutrasInformacoes.ValorRecebido,
                ValorAtrasado = pessoaOutrasInformacoes.ValorAtrasado,
                ValorReceberCorrigido = pessoaOutrasInformacoes.ValorReceberCorrigido,

                LimiteCredito = pessoaOutrasInformacoes.LimiteCredito,
                SaldoLimiteCredito = pessoaOutrasInformacoes.SaldoLimiteCredito,

                ValorPagar = pessoaOutrasInformacoes.ValorPagar,
                ValorPagarAtrasado = pessoaOutrasInformacoes.ValorPagarAtrasado,
                ValorPago = pessoaOutrasInformacoes.ValorPago,

                Pessoa = pessoaOutrasInformacoes.Pessoa.ProjectedAsDto()
            };
        }
    }
}
