/*
 * Creates ECONF reconciliation events for an electronic fiscal document and returns the send
 * result. CriarEconf reports a payment, while CriarEconfCancelamento cancels an earlier event
 * identified by its protocol.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    using Aggregates.MovimentacoesAgg;
    
    public interface IConciliacaoFinanceiraService
    {
        /// <summary>
        /// The payment is described by indicator, type, description, amount and date, the CNPJ and
        /// state of the processing and beneficiary establishments, the card administrator CNPJ,
        /// brand type and authorization code.
        /// </summary>
        IRetornoEnvioEventoFacade CriarEconf(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity, int indicadorPagamento, int tipoPagamento, string descricaoPagamento, decimal valorPagamento, DateTime dataPagamento, int sequenciaEvento, string cnpjEstabelecimentoProcessaPagamento, string ufEstabelecimentoProcessaPagamento, string cnpjAdministradoraCartao, int tipoBandeira, string codigoAutorizacao, string cnpjEstabelecimentoBeneficiarioPagamento, string ufEstabelecimentoBeneficiarioPagamento);
        /// <summary>
        /// sequenciaEvento is an argument here, so the caller supplies the event sequence number.
        /// </summary>
        IRetornoEnvioEventoFacade CriarEconfCancelamento(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity, string protocoloEventoOrigem, int sequenciaEvento);
    }
}
