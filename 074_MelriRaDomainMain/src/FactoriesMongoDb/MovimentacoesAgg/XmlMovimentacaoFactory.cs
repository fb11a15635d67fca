/*
 * Builds XmlMovimentacao records with a fluent interface. Each setter stores one value and returns
 * the same factory, so calls can be chained in any order before Criar. Fields left unset keep
 * their defaults: DateTime.MinValue for the date, null for the key and XML, false for the
 * cancellation flag.
 */
using System;
using MelriRa.Domain.Main.AggregatesMongoDb.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates;

namespace MelriRa.Domain.Main.FactoriesMongoDb.MovimentacoesAgg
{
    public class XmlMovimentacaoFactory : FactoryEntityBase<XmlMovimentacaoFactory>
    {
        private DateTime _Data;
        private string _ChaveAcesso;
        private string _Xml;
        private TipoMovimentacao _TipoMovimentacao;
        private bool _EventoCancelamento;

        public virtual XmlMovimentacaoFactory SetarData(DateTime data)
        {
            _Data = data;
            return this;
        }

        public virtual XmlMovimentacaoFactory SetarXml(string xml)
        {
            _Xml = xml;
            return this;
        }

        public virtual XmlMovimentacaoFactory SetarChaveAcesso(string chaveAcesso)
        {
            _ChaveAcesso = chaveAcesso;
            return this;
        }

        public virtual XmlMovimentacaoFactory SetarTipoMovimentacao(TipoMovimentacao tipoMovimentacao)
        {
            _TipoMovimentacao = tipoMovimentacao;
            return this;
        }

        public virtual XmlMovimentacaoFactory SetarEventoCancelamento(bool eventoCancelamento)
        {
            _EventoCancelamento = eventoCancelamento;
            return this;
        }

        /// <summary>
        /// No id is passed here, so the record gets the constructor's default ObjectId and starts
        /// with Cancelada false. The factory keeps its values, so later calls create more records
        /// with the same data.
        /// </summary>
        public virtual XmlMovimentacao Criar()
        {
            return new XmlMovimentacao(_Data, _ChaveAcesso, _Xml, _TipoMovimentacao, _EventoCancelamento);
        }
    }
}
