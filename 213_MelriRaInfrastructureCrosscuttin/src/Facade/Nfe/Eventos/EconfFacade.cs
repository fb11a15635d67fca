/*
 * Holds the data of one Econf event as properties with protected setters, filled by a single
 * constructor. Only idLoteEconf and chaveAcesso are required; every other argument is optional, so
 * callers can name just the ones they need. Unlike DownloadNfeFacade or
 * ManifestacaoDestinatarioFacade, this type cleans none of its CNPJ or UF arguments, and each
 * value is copied to its property exactly as passed.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class EconfFacade : IEconfFacade
    {
        /// <summary>
        /// The integer and decimal arguments default to 0 and the strings to null. dataPagamento
        /// defaults to new DateTime(), which is DateTime.MinValue, so DataPagamento alone can't
        /// show whether a date was passed or left out.
        /// </summary>
        public EconfFacade(string idLoteEconf, string chaveAcesso, int indicadorPagamento = 0, int tipoPagamento = 0,
            string descricaoPagamento = null, decimal valorPagamento = 0, DateTime dataPagamento = new DateTime(),
            string protocoloEventoOrigem = null, int sequenciaEvento = 0,
            string cnpjEstabelecimentoProcessaPagamento = null, string ufEstabelecimentoProcessaPagamento = null,
            string cnpjAdministradoraCartao = null, int tipoBandeira = 0, string codigoAutorizacao = null,
            string cnpjEstabelecimentoBeneficiarioPagamento = null, string ufEstabelecimentoBeneficiarioPagamento = null)
        {
            IdLoteEconf = idLoteEconf;
            ChaveAcesso = chaveAcesso;
            IndicadorPagamento = indicadorPagamento;
            TipoPagamento = tipoPagamento;
            DescricaoPagamento = descricaoPagamento;
            ValorPagamento = valorPagamento;
            DataPagamento = dataPagamento;
            ProtocoloEventoOrigem = protocoloEventoOrigem;
            SequenciaEvento = sequenciaEvento;
            CnpjEstabelecimentoProcessaPagamento = cnpjEstabelecimentoProcessaPagamento;
            UfEstabelecimentoProcessaPagamento = ufEstabelecimentoProcessaPagamento;
            CnpjAdministradoraCartao = cnpjAdministradoraCartao;
            TipoBandeira = tipoBandeira;
            CodigoAutorizacao = codigoAutorizacao;
            CnpjEstabelecimentoBeneficiarioPagamento = cnpjEstabelecimentoBeneficiarioPagamento;
            UfEstabelecimentoBeneficiarioPagamento = ufEstabelecimentoBeneficiarioPagamento;
        }

        /// <summary>
        /// Protected setters let a derived class adjust these values after construction, while
        /// other code can only read them.
        /// </summary>
        public string IdLoteEconf { get; protected set; }
        public string ChaveAcesso { get; protected set; }
        public int IndicadorPagamento { get; protected set; }
        public int TipoPagamento { get; protected set; }
        public string DescricaoPagamento { get; protected set; }
        public decimal ValorPagamento { get; protected set; }
        public DateTime DataPagamento { get; protected set; }
        public string ProtocoloEventoOrigem { get; protected set; }
        public int SequenciaEvento { get; protected set; }
        public string CnpjEstabelecimentoProcessaPagamento { get; protected set; }
        public string UfEstabelecimentoProcessaPagamento { get; protected set; }
        public string CnpjAdministradoraCartao { get; protected set; }
        public int TipoBandeira { get; protected set; }
        public string CodigoAutorizacao { get; protected set; }
        public string CnpjEstabelecimentoBeneficiarioPagamento { get; protected set; }
        public string UfEstabelecimentoBeneficiarioPagamento { get; protected set; }
    }
}
