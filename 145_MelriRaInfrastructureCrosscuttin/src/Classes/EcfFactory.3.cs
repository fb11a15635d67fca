/*
 * Runs the fiscal printer's document operations for EcfFactory: fiscal coupons, non-fiscal
 * receipts, credit or debit receipts, X readings and Z reductions. Most public methods follow one
 * pattern: raise an Antes event, run any local checks, make the matching call on hZvaWNskMl, then
 * read its counters (Coo, Ccf, Gnf, Subtotal, DataHora and others) to build the Depois event. On
 * any exception each method raises OnErroEvent with only the message and rethrows. Consumidor and
 * ConsumidorIdentificado are shared across calls: the opening methods set the flag, and the
 * closing and cancelling methods clear it and call RemoverConsumidor. Steps that change amounts
 * call EscreverGrandeTotalArquivoAuxiliar after hZvaWNskMl succeeds; opening a coupon and the X
 * reading call CompararGrandeTotalArquivoAuxiliar first.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    /// <summary>
    /// Classe responsável implementar os métodos para a manipulação de Ecf.
    /// </summary>
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
        #region Implementação de IEcfImpressora

        #region Métodos

        #region Cupom Fiscal

        /// <summary>
        /// Inicia a emissão de um cupom fiscal.
        /// Este método deve ser o primeiro a ser executado sempre que um novo cupom fiscal for emitido.
        /// </summary>        
        public int AbrirCupomFiscal()
        {
            // Stays 0 only until the coupon opens; if anything throws, the method rethrows and
            // never returns this value.
            var numeroCoo = 0;

            // The catch below covers the checks as well as the opening, so a failed check is
            // reported through OnErroEvent like a printer error.
            try
            {
                // Raised before the checks, so subscribers can see an Antes event followed only by
                // an error event when a check fails.
                OnAntesAbrirCupomFiscalEvent(EventArgs.Empty);

                // These three checks run before anything is sent to hZvaWNskMl, so if any of them
                // throws, no coupon is opened.
                CompararNumeroFabricacaoArquivoAuxiliar();
                CompararGrandeTotalArquivoAuxiliar();
                VerificarDataHora();

                // Picks the overload: a consumer already set is passed at opening, otherwise the
                // coupon opens without one.
                if (Consumidor == null)
                    hZvaWNskMl.AbrirCupomFiscal();
                else
                    hZvaWNskMl.AbrirCupomFiscal(Consumidor);

                // Records whether the consumer went in at opening. EncerrarCupomFiscal reads this
                // flag: if Consumidor was null here and is set later with a non-empty Documento,
                // the flag is false and the consumer is identified at closing.
                ConsumidorIdentificado = Consumidor != null;

                // Read after the opening call, so the returned value and the one in the Depois
                // event are the same number.
                numeroCoo = hZvaWNskMl.Coo;

                // Ccf, DataHora and Gnf come from hZvaWNskMl, while NumeroFabricacao, LetraMf,
                // Modelo, NumeroUsuario and NumeroEcf are this class's own members.
                OnDepoisAbrirCupomFiscalEvent(new EcfDepoisAbrirCupomFiscalEventArgs(hZvaWNskMl.Ccf,
                    ConsumidorIdentificado, Consumidor, numeroCoo, hZvaWNskMl.DataHora, NumeroFabricacao, LetraMf, Modelo,
                    NumeroUsuario, NumeroEcf, hZvaWNskMl.Gnf));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                // A bare throw keeps the original stack trace; the error event gets only the
                // message.
                throw;
            }

            return numeroCoo;
        }

        /// <summary>
        /// Realiza a venda de um item no cupom fiscal.
        /// </summary>
        /// <param name="produtoServico">Produto ou serviço a ser vendido.</param>
        public void VenderCupomFiscal(IEcfProdutoServico produtoServico)
        {
            try
            {
                OnAntesVenderCupomFiscalEvent(EventArgs.Empty);

                // The sale is sent to hZvaWNskMl first; the grand total is written only once the
                // sale has succeeded.
                hZvaWNskMl.VenderItemCupomFiscal(produtoServico);

                // Raised before the grand total is written, so handlers can get this event and
                // then, if the write fails, the cancellation events for the same item. The last
                // argument is whatever GetHashCode returns for the product object.
                OnDepoisVenderCupomFiscalEvent(new EcfDepoisVenderCupomFiscalEventArgs(hZvaWNskMl.DataHora,
                     hZvaWNskMl.NumeroUltimoItem, hZvaWNskMl.Subtotal, hZvaWNskMl.ValorLiquidoItem, produtoServico.GetHashCode()));

                // The inner try undoes the sale when the grand-total write fails, so the printer's
                // items and the written total stay in step.
                try
                {
                    EscreverGrandeTotalArquivoAuxiliar();
                }
                catch (Exception)
                {
                    // Calls the public CancelarItemCupomFiscal, which raises its own Antes, Depois
                    // or error events. If that cancellation throws, its exception propagates in
                    // place of the write failure, and the error event is raised both there and in
                    // the outer catch.
                    CancelarItemCupomFiscal(hZvaWNskMl.NumeroUltimoItem);
                    // Rethrows to the outer catch, which raises OnErroEvent for the write failure.
                    throw;
                }
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Realiza o desconto ou acréscimo sobre o item no cupom fiscal.
        /// </summary>
        /// <param name="descontoAcrescimoItem"></param>
        public void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            try
            {
                OnAntesLancarDescontoAcrescimoItemCupomFiscalEvent(EventArgs.Empty);

                // Same order as a sale, but with no undo step: if the grand-total write fails,
                // nothing here reverses the discount or surcharge, and only the error event fires.
                hZvaWNskMl.LancarDescontoAcrescimoItemCupomFiscal(descontoAcrescimoItem);

                EscreverGrandeTotalArquivoAuxiliar();

                // NumeroItem, Tipo and Valor come from the argument; Subtotal and ValorLiquidoItem
                // are read from hZvaWNskMl after the change.
                OnDepoisLancarDescontoAcrescimoItemCupomFiscalEvent(
                    new EcfDepoisLancarDescontoAcrescimoItemCupomFiscalEventArgs(hZvaWNskMl.DataHora,
                    descontoAcrescimoItem.NumeroItem, hZvaWNskMl.Subtotal, descontoAcrescimoItem.Tipo,
                    descontoAcrescimoItem.Valor, hZvaWNskMl.ValorLiquidoItem));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Totaliza o cupom fiscal, sem a possibilidade de voltar atrás após a execução do método.
        /// </summary>
        /// <param name="descontoAcrescimo">Configurações de desconto ou acréscimo sobre o total de itens vendidos</param>
        public void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            try
            {
                OnAntesTotalizarCupomFiscalEvent(EventArgs.Empty);

                // The grand total is written only after totalizing succeeds, and the Depois event
                // is raised only after that write.
                hZvaWNskMl.TotalizarCupomFiscal(descontoAcrescimo);

                EscreverGrandeTotalArquivoAuxiliar();

                OnDepoisTotalizarCupomFiscalEvent(new EcfDepoisTotalizarCupomFiscalEventArgs(hZvaWNskMl.DataHora,
                    hZvaWNskMl.Subtotal, descontoAcrescimo.Tipo, descontoAcrescimo.Valor));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Realiza o pagamento do cupom fiscal.
        /// </summary>
        /// <param name="especiePagamento">Configuração do modo de pagamento a ser utilizado.</param>
        public void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento)
        {
            try
            {
                // Unlike most Antes events in this file, this one carries data: the payment
                // description, read before anything is sent to hZvaWNskMl.
                OnAntesEfetuarPagamentoCupomFiscalEvent(new EcfAntesEfetuarPagamentoCupomFiscalEventArgs(especiePagamento.Descricao));

                // Payments do not write the grand total, unlike sales, discounts and totalizing.
                hZvaWNskMl.EfetuarPagamentoCupomFiscal(especiePagamento);

                // Saldo and TrocoDocumentoAtual are read after the payment, so they reflect it.
                OnDepoisEfetuarPagamentoCupomFiscalEvent(new EcfDepoisEfetuarPagamentoCupomFiscalEventArgs(hZvaWNskMl.Ccf,
                    hZvaWNskMl.Coo, hZvaWNskMl.DataHora, especiePagamento.Descricao, hZvaWNskMl.Saldo, hZvaWNskMl.TrocoDocumentoAtual,
                    especiePagamento.Valor, especiePagamento.GetHashCode()));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Finaliza a emissão de um cupom fiscal.
        /// </summary>
        /// <param name="mensagem">Mensagem promocional do cupom.</param>
        public void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            try
            {
                OnAntesEncerrarCupomFiscalEvent(EventArgs.Empty);

                // Late identification: happens only when a consumer exists, was not passed at
                // opening, and has a non-empty Documento. A consumer that was passed at opening is
                // never identified again here.
                if(Consumidor != null && !ConsumidorIdentificado && !String.IsNullOrEmpty(Consumidor.Documento))
                    hZvaWNskMl.IdentificarConsumidor(Consumidor);

                hZvaWNskMl.EncerrarCupomFiscal(mensagem);

                // The consumer goes into the event under the same three conditions as above,
                // otherwise null. IdentificarConsumidor does not change ConsumidorIdentificado
                // here, so both checks give the same result.
                OnDepoisEncerrarCupomFiscalEvent(new EcfDepoisEncerrarCupomFiscalEventArgs(hZvaWNskMl.Ccf, hZvaWNskMl.Coo,
                    hZvaWNskMl.DataHora, Consumidor != null && !ConsumidorIdentificado &&
                    !String.IsNullOrEmpty(Consumidor.Documento) ? Consumidor : null, mensagem));

                // Cleared only after the Depois event. If closing throws, Consumidor and the flag
                // keep their values for the next attempt.
                ConsumidorIdentificado = false;
                RemoverConsumidor();
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Cancela a emissão de um cupom.
        /// </summary>
        public void CancelarCupomFiscal()
        {
            try
            {
                OnAntesCancelarCupomFiscalEvent(EventArgs.Empty);

                hZvaWNskMl.CancelarCupomFiscal();

                // In a cancellation the consumer is cleared before the Depois event, unlike
                // EncerrarCupomFiscal, so handlers see the state already reset.
                ConsumidorIdentificado = false;
                RemoverConsumidor();

                OnDepoisCancelarCupomFiscalEvent(new EcfDepoisCancelarCupomFiscalEventArgs(hZvaWNskMl.Ccf, hZvaWNskMl.Coo));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Cancela o item do cupom fiscal.
        /// </summary>
        /// <param name="numeroItem">Número do item a ser cancelado.</param>
        public void CancelarItemCupomFiscal(int numeroItem)
        {
            try
            {
                OnAntesCancelarItemCupomFiscalEvent(EventArgs.Empty);

                // The item number goes to hZvaWNskMl unchanged; the Depois event carries the
                // Subtotal read after the cancellation.
                hZvaWNskMl.CancelarItemCupomFiscal(numeroItem);

                OnDepoisCancelarItemCupomFiscalEvent(new EcfDepoisCancelarItemCupomFiscalEventArgs(numeroItem, hZvaWNskMl.Subtotal));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        #endregion

        #region Comprovante Não Fiscal

        /// <summary>
        /// Abre um comprovante não fiscal.
        /// </summary>
        public void AbrirComprovanteNaoFiscal()
        {
            try
            {
                OnAntesAbrirComprovanteNaoFiscalEvent(EventArgs.Empty);

                // Same overload choice as in AbrirCupomFiscal, but no auxiliary-file or date
                // checks run before a non-fiscal receipt is opened.
                if(Consumidor == null)
                    hZvaWNskMl.AbrirComprovanteNaoFiscal();
                else
                    hZvaWNskMl.AbrirComprovanteNaoFiscal(Consumidor);

                // Set as in AbrirCupomFiscal; the non-fiscal closing path does not read it before
                // clearing it.
                ConsumidorIdentificado = Consumidor != null;

                OnDepoisAbrirComprovanteNaoFiscalEvent(new EcfDepoisAbrirComprovanteNaoFiscalEventArgs(hZvaWNskMl.Ccf,
                    ConsumidorIdentificado, Consumidor, hZvaWNskMl.Coo, hZvaWNskMl.DataHora, hZvaWNskMl.Gnf, hZvaWNskMl.Grg, NumeroFabricacao,
                    LetraMf, Modelo, NumeroUsuario, NumeroEcf));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Registra um item para o respectivo Comprovante Não Fiscal.
        /// </summary>
        /// <param name="registrarItemComprovanteNaoFiscal"></param>
        public void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal)
        {
            try
            {
                OnAntesRegistrarItemComprovanteNaoFiscalEvent(EventArgs.Empty);

                // Each registered item writes the grand total, like a sale, but nothing undoes the
                // item if the write fails.
                hZvaWNskMl.RegistrarItemComprovanteNaoFiscal(registrarItemComprovanteNaoFiscal);

                EscreverGrandeTotalArquivoAuxiliar();

                OnDepoisRegistrarItemComprovanteNaoFiscalEvent(
                    new EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs(registrarItemComprovanteNaoFiscal.Valor));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Totaliza o corrente Comprovante Não Fiscal.
        /// </summary>
        /// <param name="descontoAcrescimo">Parâmetros para realizar o desconto ou acréscimo no total.</param>
        public void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            try
            {
                OnAntesTotalizarComprovanteNaoFiscalEvent(EventArgs.Empty);

                // Same order as TotalizarCupomFiscal: totalize, write the grand total, then raise
                // the Depois event.
                hZvaWNskMl.TotalizarComprovanteNaoFiscal(descontoAcrescimo);

                EscreverGrandeTotalArquivoAuxiliar();

                OnDepoisTotalizarComprovanteNaoFiscalEvent(new EcfDepoisTotalizarComprovanteNaoFiscalEventArgs(descontoAcrescimo.Tipo, descontoAcrescimo.Valor));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Efetua o pagamento do Comprovante Não Fiscal.
        /// </summary>
        /// <param name="especiePagamento">Configurações de pagamento para o Comprovante Não Fiscal.</param>
        public void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
            try
            {
                OnAntesEfetuarPagamentoComprovanteNaoFiscalEvent(EventArgs.Empty);

                hZvaWNskMl.EfetuarPagamentoComprovanteNaoFiscal(especiePagamento);

                // IdCliente is sent as 0 when no consumer is set.
                OnDepoisEfetuarPagamentoComprovanteNaoFiscalEvent(new EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs(
                    hZvaWNskMl.Coo, especiePagamento.Descricao, hZvaWNskMl.Gnf, especiePagamento.Valor, especiePagamento.GetHashCode(),
                    Consumidor != null ? Consumidor.IdCliente : 0));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Encerra o Comprovante Não Fiscal.
        /// </summary>
        public void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            try
            {
                OnAntesEncerrarComprovanteNaoFiscalEvent(EventArgs.Empty);

                // After closing, the consumer is cleared before the Depois event, which carries
                // only Coo, DataHora and Gnf.
                hZvaWNskMl.EncerrarComprovanteNaoFiscal(mensagem);

                ConsumidorIdentificado = false;
                RemoverConsumidor();

                OnDepoisEncerrarComprovanteNaoFiscalEvent(new EcfDepoisEncerrarComprovanteNaoFiscalEventArgs(hZvaWNskMl.Coo,
                    hZvaWNskMl.DataHora, hZvaWNskMl.Gnf));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Cancela o corrente Comprovante Não Fiscal.
        /// </summary>
        public void CancelarComprovanteNaoFiscal()
        {
            try
            {
                OnAntesCancelarComprovanteNaoFiscalEvent(EventArgs.Empty);

                // Cleared only after the printer call succeeds; a failed cancellation leaves the
                // consumer in place.
                hZvaWNskMl.CancelarComprovanteNaoFiscal();

                ConsumidorIdentificado = false;
                RemoverConsumidor();

                OnDepoisCancelarComprovanteNaoFiscalEvent(new EcfDepoisCancelarComprovanteNaoFiscalEventArgs(hZvaWNskMl.Coo,
                    hZvaWNskMl.Gnf));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Cancela o item do corrente Comprovante Não Fiscal.
        /// </summary>
        /// <param name="numeroItem">Número do item para cancelar.</param>
        public void CancelarItemComprovanteNaoFiscal(int numeroItem)
        {
            try
            {
                OnAntesCancelarItemComprovanteNaoFiscalEvent(EventArgs.Empty);

                // Unlike CancelarItemCupomFiscal, the Depois event here carries no subtotal, only
                // the item number.
                hZvaWNskMl.CancelarItemComprovanteNaoFiscal(numeroItem);

                OnDepoisCancelarItemComprovanteNaoFiscalEvent(new EcfDepoisCancelarItemComprovanteNaoFiscalEventArgs(numeroItem));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        #endregion

        #region Comprovante de Crédito ou Débito

        /// <summary>
        /// Método para iniciar um Comprovante de Crédito ou Débito
        /// </summary>
        public void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito)
        {
            try
            {
                OnAntesAbrirComprovanteCreditoDebitoEvent(EventArgs.Empty);

                // Uses this class's VerificarDataHora, as opening a fiscal coupon does, before
                // anything is sent to hZvaWNskMl.
                VerificarDataHora();

                hZvaWNskMl.AbrirComprovanteCreditoDebito(comprovanteCreditoDebito);

                // EspeciePagamento is read only after the receipt is opened. If it is null, the
                // NullReferenceException is raised after hZvaWNskMl has opened the receipt, and it
                // is reported through the catch.
                OnDepoisAbrirComprovanteCreditoDebitoEvent(new EcfDepoisAbrirComprovanteCreditoDebitoEventArgs(
                    hZvaWNskMl.DataHora, hZvaWNskMl.Ccd, hZvaWNskMl.Gnf, hZvaWNskMl.Coo, comprovanteCreditoDebito.EspeciePagamento.Descricao,
                    comprovanteCreditoDebito.EspeciePagamento.Valor, NumeroFabricacao, LetraMf, Modelo, NumeroUsuario));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Método para finalizar um comprovante de crédito ou débito.
        /// </summary>
        public void FecharComprovanteCreditoDebito()
        {
            try
            {
                OnAntesFecharComprovanteCreditoDebitoEvent(EventArgs.Empty);

                // Calls VerificarDataHora on hZvaWNskMl directly, not the class's own
                // VerificarDataHora used in the other methods here.
                hZvaWNskMl.VerificarDataHora();

                hZvaWNskMl.FecharComprovanteCreditoDebito();

                OnDepoisFecharComprovanteCreditoDebitoEvent(new DataHoraEventArgs(hZvaWNskMl.DataHora));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }


        /// <summary>
        /// Imprime o comprovante de crédito ou débito.
        /// </summary>
        /// <param name="linhas">Linhas que contém o comprovante.</param>
        public void ImprimirComprovanteCreditoDebito(IList<string> linhas)
        {
            try
            {
                OnAntesImprimirComprovanteCreditoDebitoEvent(EventArgs.Empty);

                // The lines are cut to the printer's width before printing, and exceptions from
                // either call are reported the same way.
                hZvaWNskMl.ImprimirComprovanteCreditoDebito(ajustarTamanhoLinhasMaximas(linhas));

                OnDepoisImprimirComprovanteCreditoDebitoEvent(EventArgs.Empty);
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Avança linhas no Comprovante de Crédito ou Débito.
        /// </summary>
        /// <param name="numeroLinhas">Número de linhas para avançar.</param>
        public void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas)
        {
            try
            {
                // The only method in this file that raises no Antes or Depois event; only failures
                // are reported.
                hZvaWNskMl.AvancarLinhasComprovanteCreditoDebito(numeroLinhas);
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }
        #endregion

        #region Redução Z e Leitura X

        /// <summary>
        /// Imprime um Relatório Gerencial do tipo Leitura x.
        /// </summary>
        public void EmitirLeituraX()
        {
            try
            {
                OnAntesEmitirLeituraXEvent(EventArgs.Empty);

                // The date check and the grand-total comparison both run before the reading is
                // printed; if either throws, no X reading is printed.
                VerificarDataHora();

                CompararGrandeTotalArquivoAuxiliar();

                hZvaWNskMl.EmitirLeituraX();

                OnDepoisEmitirLeituraXEvent(new EcfDepoisEmitirLeituraXEventArgs(hZvaWNskMl.NumeroFabricacao, hZvaWNskMl.LetraMf,
                    hZvaWNskMl.Modelo, hZvaWNskMl.DataHora, hZvaWNskMl.Coo, hZvaWNskMl.NumeroUsuario));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        /// <summary>
        /// Imprime um Relatório Gerencial do tipo Reducão z.
        /// </summary>
        public void EmitirReducaoZ()
        {
            // Declared outside the try but used only inside it.
            DateTime dataAtual = new DateTime();
            bool baixarPacotePAFECF = false;

            try
            {
                // Checked before the Antes event so the event can tell handlers whether a
                // reduction was pending.
                var existePendente = VerificarReducaoZPendente();

                OnAntesEmitirReducaoZEvent(new EcfAntesEmitirReducaoZEventArgs(existePendente));

                VerificarDataHora();

                // Taken from the class's DadosReducaoZ before the reduction, to compare with the
                // same property read afterwards.
                dataAtual = DadosReducaoZ.DataHora;

                hZvaWNskMl.EmitirReducaoZ();

                // Compares the month only, not the year. For example, month 3 before and month 4
                // after gives true, and month 12 before and month 1 after also gives true. Month 5
                // before and month 5 after gives false, even a year apart.
                baixarPacotePAFECF = dataAtual.Month != DadosReducaoZ.DataHora.Month;

                // The event data comes from hZvaWNskMl.DadosReducaoZ, while the month check above
                // used the class's own DadosReducaoZ.
                OnDepoisEmitirReducaoZEvent(new EcfDepoisEmitirReducaoZEventArgs(hZvaWNskMl.DadosReducaoZ,
                    existePendente, hZvaWNskMl.NomeArquivoReducaoZ, baixarPacotePAFECF));
            }
            catch (Exception ex)
            {
                OnErroEvent(new EcfErroEventArgs(ex.Message));

                throw;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
