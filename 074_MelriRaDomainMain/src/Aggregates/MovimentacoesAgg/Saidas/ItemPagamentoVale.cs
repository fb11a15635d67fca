/*
 * Models a payment item of the vale species, which also carries the vale details it was built
 * with. Its ObterParcela override builds a receivable installment in the same way as the TED item.
 * The account, plan and cost center come from the species-to-account relation the pre-document
 * resolves, and the other fields come from the pre-document or this item.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
  public class ItemPagamentoVale : ItemPagamento
  {
    public ItemPagamentoVale(decimal valor, decimal valorDigitado, IEnumerable<InformacaoVale> informacoesVales): base((int)EspeciePagamento.Enum.Vale, valor, valorDigitado)
    {
      // The sequence is kept as passed and is not enumerated here.
      InformacoesVales = informacoesVales;
    }

    /// <summary>
    /// Leaves InformacoesVales at its default and sets no species in this class.
    /// </summary>
    public ItemPagamentoVale()
    {
    }

    /// <summary>
    /// Set only by the constructors or by subclasses, because the setter is protected. ObterParcela
    /// does not read it, so the vale details do not shape the installment.
    /// </summary>
    public virtual IEnumerable<InformacaoVale> InformacoesVales { get; protected set; }

    protected override FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
    {
      RelacaoEspecieConta relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(EspeciePagamento.Codigo, String.Empty);

      var fluentFactory = FluentFactory<ParcelaFactory>.Init();
      // Vencimento and DataEmissao share the start-emission date, and the factory result is cast
      // with as into a ParcelaRecebimento.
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
