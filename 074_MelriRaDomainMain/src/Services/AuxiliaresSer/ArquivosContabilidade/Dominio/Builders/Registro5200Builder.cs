/*
 * Turns invoices into payment records for the accounting export. For each invoice, every settled
 * receipt instalment becomes one 5200 record, which nests a 5210 entry, which in turn nests a 5220
 * cost-centre split. Callers start with Criar, supply the invoices through ComNotasFiscais, and
 * then call CriarRegistros5200. The receipt lookup and the target file both come from the shared
 * ArquivoDominioBuilder instance, so that builder must already hold both.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro5200Builder
    {
        #region Propriedades

        /// <summary>
        /// Stays null after Criar until ComNotasFiscais assigns it, and the foreach in
        /// CriarRegistros5200 throws while it is null.
        /// </summary>
        public virtual IEnumerable<NotaFiscal> NotasFiscais { get; protected set; }

        #endregion

        #region Construtores

        private Registro5200Builder()
        {
        }

        private Registro5200Builder(IEnumerable<NotaFiscal> notasFiscais)
        {
            NotasFiscais = notasFiscais;
        }

        #endregion

        #region Métodos

        public static Registro5200Builder Criar()
        {
            return new Registro5200Builder();
        }

        protected virtual Registro5200Builder Build()
        {
            return new Registro5200Builder(NotasFiscais);
        }

        /// <summary>
        /// Assigns the invoices to this instance and also returns a new builder carrying the same
        /// sequence, so either object works afterwards.
        /// </summary>
        public virtual Registro5200Builder ComNotasFiscais(IEnumerable<NotaFiscal> notasFiscais)
        {
            NotasFiscais = notasFiscais;
            return Build();
        }

        public virtual void CriarRegistros5200()
        {
            // The records are appended to the file held by the shared builder rather than returned
            // to the caller.
            ArquivoDominioSistemas arquivo = ArquivoDominioBuilder.GetInstance().GetArquivo();

            foreach (var notaFiscal in NotasFiscais)
                arquivo.AdicionarRegistro5200(ObterRegistros5200(notaFiscal));
        }

        private IEnumerable<Registro5200> ObterRegistros5200(NotaFiscal notaFiscal)
        {
            // Only the parcel identifiers go to the lookup. Receipts not in the Quitada state are
            // dropped, so an invoice with no settled instalment contributes an empty sequence.
            var parcelas = notaFiscal.PagamentoRecebimento.Parcelas.Select(x => x.Id);
            
            return ArquivoDominioBuilder.GetInstance().ActionObterRecebimentosPorId(parcelas)
                .Where(x => x.Situacao.Is<Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Quitada>())
                .Select(recebimento => Registro5200.Criar()
                                            .ComSerieNota(notaFiscal.Serie)
                                            .ComNumeroDocumento(notaFiscal.Numero.ToString())
                                            .ComDataVencimentoParcela(recebimento.Vencimento)
                                            .ComDataPagamento(recebimento.DataQuitacao)
                                            .ComValorRecebido(recebimento.ValorQuitacao)
                                            .ComValorJuros(recebimento.ValorJuroQuitado)
                                            .ComValorMulta(recebimento.ValorMultaQuitado)
                                            .ComValorDesconto(recebimento.Desconto)
                                            .ComValorOutras(recebimento.Acrescimo)
                                            .ComRegistro5210(this.CriarRegistro5210(recebimento)));
        }

        private Registro5210 CriarRegistro5210(ParcelaRecebimento recebimento)
        {
            // Credits the receipt's chart-of-accounts code with the settled amount, dated on the
            // settlement date.
            return Registro5210.Criar()
                           .ComDataLancamento(recebimento.DataQuitacao)
                           .ComContaContabilCredito(recebimento.PlanoConta.CodigoContabil)
                           .ComValorLancamento(recebimento.ValorQuitacao)
                           .ComDescricaoHistoricoContabil(recebimento.Descricao)
                           .ComRegistro5220(this.CriarRegistro5220(recebimento));
        }

        private Registro5220 CriarRegistro5220(ParcelaRecebimento recebimento)
        {
            // The whole settled amount goes to the receipt's one cost centre. For example, a
            // receipt settled for 150 puts 150 in the 5200, 5210 and 5220 records alike.
            return Registro5220.Criar()
                               .ComCodigoCentroCustoCredito(recebimento.CentroCusto.CodigoUnico)
                               .ComValorRateio(recebimento.ValorQuitacao);
        }

        #endregion
    }
}
