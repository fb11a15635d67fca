/*
 * Defines a pre-sale that behaves like its PreVenda base, except for the additions below. The full
 * constructor passes every argument unchanged to the base and then sets an expiration one day
 * after emission. The parameterless constructor sets nothing of its own. The class offers no
 * available situations, and its expiration date is exposed read-only to outside code.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class PreVendaPaf : PreVenda
    {
        #region Constructors
        public PreVendaPaf(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItem> itens,
            string nomeUsuario, string telefoneConsumidor, PessoaHistorico vendedor, TabelaPreco tabelaPreco,
            decimal totalDescontoAplicado, decimal totalOutrasDespesas, string observacao,
            IEnumerable<Autorizacao> autorizacoes, IPagamentoRecebimento pagamentoRecebimento,
            bool ativo, TimeSpan versao, ObjectId id = new ObjectId())
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, nomeUsuario, telefoneConsumidor, vendedor, tabelaPreco, totalDescontoAplicado,
            totalOutrasDespesas, observacao, autorizacoes, pagamentoRecebimento, ativo, versao, id) 
        {
            // AddDays(1) adds exactly 24 hours and keeps the time of day, so an emission at 10:30
            // expires at 10:30 the next day. It throws ArgumentOutOfRangeException if the result
            // would pass DateTime.MaxValue.
            DataExpiracao = dataHoraEmissao.AddDays(1);
        }

        /// <summary>
        /// With this constructor DataExpiracao stays at DateTime.MinValue, and only the protected
        /// setter can change it.
        /// </summary>
        public PreVendaPaf()
            : base()
        {
        }

        #endregion

        #region Propriedades
        private DateTime _DataExpiracao;
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            // A new empty list is built on every read, so callers get no situation to move to and
            // can change the result without affecting this instance.
            get { return new List<SituacaoMovimentacao>(); }
        }

        [Index("DataExpiracao")]
        public virtual DateTime DataExpiracao 
        {
            get { return _DataExpiracao; }
            protected set { _DataExpiracao = value; }
        }
        #endregion
    }
}
