/*
 * Read-only data of one payment conciliation event. Both CriarEconf and CriarEconfCancelamento of
 * the service facade take this same type. Besides the payment's indicator, type, value and date,
 * it carries the origin event's protocol and sequence number, card details, and the CNPJ and state
 * of two establishments: the one processing the payment and the one receiving it.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos
{
    /// <summary>
    /// Payment conciliation event (ECONF) data.
    /// </summary>
    public interface IEconfFacade
    {
        string IdLoteEconf { get; }
        string ChaveAcesso { get; }
        int IndicadorPagamento { get; }
        int TipoPagamento { get; }
        string DescricaoPagamento { get; }
        decimal ValorPagamento { get; }
        DateTime DataPagamento { get; }
        string ProtocoloEventoOrigem { get; }
        int SequenciaEvento { get; }
        string CnpjEstabelecimentoProcessaPagamento { get; }
        string UfEstabelecimentoProcessaPagamento { get; }
        string CnpjAdministradoraCartao { get; }
        int TipoBandeira { get; }
        string CodigoAutorizacao { get; }
        string CnpjEstabelecimentoBeneficiarioPagamento { get; }
        string UfEstabelecimentoBeneficiarioPagamento { get; }
    }
}
