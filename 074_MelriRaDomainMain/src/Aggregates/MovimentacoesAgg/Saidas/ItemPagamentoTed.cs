/*
 * Models a payment item of the TED species. Its value constructor fixes the species, and its
 * ObterParcela override turns the item into a receivable installment for a pre fiscal document.
 * The installment's amount and species come from this item, and its person, company, user and
 * document number come from the pre-document.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
  public class ItemPagamentoTed : ItemPagamento
  {
    /// <summary>
    /// The Ted enum member is cast to int before the base constructor stores it as the species
    /// code.
    /// </summary>
    public ItemPagamentoTed(decimal valor, decimal valorDigitado): base((int)EspeciePagamento.Enum.Ted, valor, valorDigitado)
    {
    }

    public ItemPagamentoTed()
    {
    }

    protected override FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
    {
      // The relation is looked up by this item's species code with an empty second key.
      RelacaoEspecieConta relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(EspeciePagamento.Codigo, String.Empty);

      var fluentFactory = FluentFactory<ParcelaFactory>.Init();
      // The due date and the emission date both use the pre-document's start-emission date. The
      // result is cast with as, so a factory result of another type comes back as null.
      return fluentFactory
          .SetarDescricao("Gerado pelo sistema")
          .SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString())
          .SetarPessoa(preDocumentoFiscal.Pessoa)
          .SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao())
          .SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao())
          .SetarValor(Valor)
          .SetarEspeciePagamento(EspeciePagamento)
          .SetarNomeUsuario(preDocumentoFiscal.NomeUsuario)
          .SetarEmpresa(preDocumentoFiscal.Empresa)
          .SetarPlanoConta(relacaoEspecieConta.PlanoConta ?? preDocumentoFiscal.PlanoConta)
          .SetarCentroCusto(relacaoEspecieConta.CentroCusto ?? preDocumentoFiscal.CentroCusto)
          .SetarConta(relacaoEspecieConta.Conta)
          .Criar() as ParcelaRecebimento;
    }
  }
}
