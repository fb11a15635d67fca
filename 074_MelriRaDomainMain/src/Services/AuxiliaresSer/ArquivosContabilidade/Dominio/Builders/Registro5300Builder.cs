/*
 * Turns the given service invoices into 5300 records, one for each settled receipt of each
 * invoice's installments. Each record carries a nested 5310 posting and a 5320 cost-center split.
 * The records are appended to the accounting file held by the ArquivoDominioBuilder singleton,
 * which also supplies the action that fetches receipts. Calls must go Criar, then
 * ComNotasFiscaisServico, then CriarRegistros5300 on the instance it returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro5300Builder
    {
        #region Constructors of Builder

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro5300Builder() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro5300Builder(IEnumerable<NotaFiscalServico> notasFiscaisServico)
        {
            NotasFiscaisServico = notasFiscaisServico;
        }

        #endregion

        #region Properties

        public virtual IEnumerable<NotaFiscalServico> NotasFiscaisServico { get; protected set; }

        #endregion

        #region Methods of Builder

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro5300Builder Criar()
        {
            return new Registro5300Builder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro5300Builder Build()
        {
            var builder = new Registro5300Builder(NotasFiscaisServico);
            return builder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro5300Builder ComNotasFiscaisServico(IEnumerable<NotaFiscalServico> notasFiscaisServico)
        {
            this.NotasFiscaisServico = notasFiscaisServico;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CriarRegistros5300()
        {
            var arquivoContabilidade = ArquivoDominioBuilder.GetInstance().GetArquivo();

            foreach (var notaFiscalServico in NotasFiscaisServico)
            {
                arquivoContabilidade
                    .AdicionarRegistro5300(Registros(notaFiscalServico));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<Registro5300> Registros(NotaFiscalServico notaFiscalServico)
        {
            // Only installment ids go to the lookup, and this Select is deferred, so the ids are
            // read when the action enumerates them.
            var parcelas = notaFiscalServico.PagamentoRecebimento.Parcelas
                .Select(x => x.Id);

            // The action runs at once, but the filter and mapping below are lazy and rebuild the
            // records each time the result is enumerated. For example, three installments with two
            // settled give two 5300 records.
            var result = ArquivoDominioBuilder.GetInstance().ActionObterRecebimentosPorId
                .Invoke(parcelas)
                .Where(x => HelperObject.Is<Quitada>(x.Situacao))
                .Select(recebimento => Registro5300.Criar()
                    .ComSerieNota(notaFiscalServico.Serie)
                    .ComNumeroDocumento(notaFiscalServico.Numero.ToString())
                    .ComDataVencimentoParcela(recebimento.Vencimento)
                    .ComDataPagamento(recebimento.DataQuitacao)
                    .ComValorRecebido(recebimento.ValorQuitacao)
                    .ComValorJuros(recebimento.ValorJuroQuitado)
                    .ComValorMulta(recebimento.ValorMultaQuitado)
                    .ComValorDesconto(recebimento.Desconto)
                    .ComValorOutras(recebimento.Acrescimo)
                    .ComRegistro5310(CriarRegistro5310(recebimento)));

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro5310 CriarRegistro5310(ParcelaRecebimento recebimento)
        {
            // Credits the receipt's plan-of-accounts code with the full settled amount, so the
            // posting equals ValorRecebido of its 5300 parent. A receipt without a PlanoConta
            // throws here.
            var result = Registro5310.Criar()
                .ComDataLancamento(recebimento.DataQuitacao)
                .ComContaContabilCredito(recebimento.PlanoConta.CodigoContabil)
                .ComValorLancamento(recebimento.ValorQuitacao)
                .ComDescricaoHistoricoContabil(recebimento.Descricao)
                .ComRegistro5320(CriarRegistro5320(recebimento));

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro5320 CriarRegistro5320(ParcelaRecebimento recebimento)
        {
            // The whole settled amount goes to a single cost center, so the split equals the 5310
            // value. A receipt without a CentroCusto throws here.
            var result = Registro5320.Criar()
                .ComCodigoCentroCustoCredito(recebimento.CentroCusto.CodigoUnico)
                .ComValorRateio(recebimento.ValorQuitacao);

            return (result);
        }

        #endregion
    }
}
