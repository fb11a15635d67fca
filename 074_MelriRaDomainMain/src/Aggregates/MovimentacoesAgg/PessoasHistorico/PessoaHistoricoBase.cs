/*
 * Abstract history snapshot of a person that extends PessoaHistorico with delivery, billing and
 * selected addresses, a list of delivery addresses, e-mail lists per document kind, an RNTRC value
 * and mobile numbers. The protected constructor forwards identification, contact and tax data to
 * the base constructor and keeps the remaining arguments in this class's own properties. All
 * setters are protected, so code outside the hierarchy changes addresses only through the Setar
 * and Processar methods. The parameterless constructor leaves every field at its initializer.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public abstract class PessoaHistoricoBase : PessoaHistorico
    {
        #region Properties
        /// <summary>
        /// Initialized here so EnderecosEntrega returns an empty list, not null, after
        /// parameterless construction.
        /// </summary>
        private List<EnderecoHistorico> _enderecosEntrega = new List<EnderecoHistorico>();

        private EnderecoHistorico _enderecoEntrega;
        private EnderecoHistorico _enderecoCobranca;
        private EnderecoHistorico _enderecoSelecionado;

        /// <summary>
        /// These lists are stored by reference exactly as passed, so a null argument leaves the
        /// property null.
        /// </summary>
        private IEnumerable<String> _emailsNfe;
        private IEnumerable<String> _emailsOrcamento;
        private IEnumerable<String> _emailsPedidoVenda;
        private IEnumerable<String> _emailsOrdemServico;
        private IEnumerable<String> _emailsPedidoCompra;
        private String _rntrc;

        private IEnumerable<String> _celulares;

        public virtual EnderecoHistorico EnderecoEntrega
        {
            get { return _enderecoEntrega; }
            protected set { _enderecoEntrega = value; }
        }

        public virtual EnderecoHistorico EnderecoCobranca
        {
            get { return _enderecoCobranca; }
            protected set { _enderecoCobranca = value; }
        }

        public virtual IEnumerable<EnderecoHistorico> EnderecosEntrega
        {
            get { return _enderecosEntrega; }
            // Every assignment, including the one from ProcessarEnderecosEntrega, is passed
            // through ToListEmptyWhenNull, and its result becomes the backing list.
            protected set { _enderecosEntrega = value.ToListEmptyWhenNull(); }
        }

        public virtual EnderecoHistorico EnderecoSelecionado
        {
            get { return _enderecoSelecionado; }
            protected set { _enderecoSelecionado = value; }
        }

        /// <summary>
        /// Replaces the billing address outright; a null argument is stored as null.
        /// </summary>
        public virtual void SetarEnderecoCobranca(EnderecoHistorico enderecoCobranca)
        {
            EnderecoCobranca = enderecoCobranca;
        }

        /// <summary>
        /// The selected address is kept separate from the delivery and billing addresses; setting
        /// it changes neither of them.
        /// </summary>
        public virtual void SetarEnderecoSelecionado(EnderecoHistorico enderecoSelecionado)
        {
            EnderecoSelecionado = enderecoSelecionado;
        }

        /// <summary>
        /// Replaces the whole delivery list instead of appending to it, so callers must pass every
        /// address they want to keep.
        /// </summary>
        public virtual void ProcessarEnderecosEntrega(IEnumerable<EnderecoHistorico> enderecosEntrega)
        {
            EnderecosEntrega = enderecosEntrega;
        }

        public virtual IEnumerable<String> EmailsNfe
        {
            get { return _emailsNfe; }
            protected set { _emailsNfe = value; }
        }

        public virtual IEnumerable<String> EmailsOrcamento
        {
            get { return _emailsOrcamento; }
            protected set { _emailsOrcamento = value; }
        }

        public virtual IEnumerable<String> EmailsPedidoVenda
        {
            get { return _emailsPedidoVenda; }
            protected set { _emailsPedidoVenda = value; }
        }

        public virtual IEnumerable<String> EmailsOrdemServico
        {
            get { return _emailsOrdemServico; }
            protected set { _emailsOrdemServico = value; }
        }

        public virtual IEnumerable<String> EmailsPedidoCompra
        {
            get { return _emailsPedidoCompra; }
            protected set { _emailsPedidoCompra = value; }
        }

        public virtual String Rntrc
        {
            get { return _rntrc; }
            protected set { _rntrc = value; }
        }

        public virtual IEnumerable<String> Celulares
        {
            get { return _celulares; }
            protected set { _celulares = value; }
        }

        #endregion

        #region Construtor

        /// <summary>
        /// Optional arguments default to null, and percentualFunrural defaults to zero; the base
        /// class receives them in a different order from the one declared here.
        /// </summary>
        protected PessoaHistoricoBase(
            ObjectId pessoaReferencia,
            String nome,
            Classificacao classificacao,
            IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal = null,
            IndicadorIeDestinatario indicadorIeDestinatario = null,
            EnderecoHistorico enderecoPrincipal = null,
            EnderecoHistorico enderecoEntrega = null,
            String telefonePrincipal = null,
            String emailPrincipal = null,
            IEnumerable<String> emailsNfe = null,
            IEnumerable<String> emailsOrcamento = null,
            IEnumerable<String> emailsPedidoVenda = null,
            IEnumerable<String> emailsOrdemServico = null,
            IEnumerable<String> emailsPedidoCompra = null,
            String ie = null,
            ClienteHistorico cliente = null,
            String documento = null,
            String rntrc = null,
            IEnumerable<String> celulares = null,
            String emailOrcamento = null,
            String telefoneWhatsApp = null,
            Decimal percentualFunrural = 0)
            : base(
                  pessoaReferencia,
                  nome,
                  classificacao,
                  enderecoPrincipal,
                  cliente,
                  documento,
                  indicadorOperacaoConsumidorFinal,
                  ie,
                  indicadorIeDestinatario,
                  telefonePrincipal,
                  emailPrincipal,
                  emailOrcamento,
                  telefoneWhatsApp,
                  percentualFunrural)
        {
            // Unlike the e-mail and mobile lists, the RNTRC is passed through
            // ToStringEmptyWhenNull before it is stored.
            Rntrc = rntrc.ToStringEmptyWhenNull();

            // This class has no public method that changes the delivery address, so outside
            // callers set it only at construction.
            EnderecoEntrega = enderecoEntrega;

            EmailsNfe = emailsNfe;
            EmailsOrcamento = emailsOrcamento;
            EmailsPedidoVenda = emailsPedidoVenda;
            EmailsOrdemServico = emailsOrdemServico;
            EmailsPedidoCompra = emailsPedidoCompra;
            Celulares = celulares;
        }

        /// <summary>
        /// Chains to the base parameterless constructor, so the base class gets none of the values
        /// that the other constructor forwards.
        /// </summary>
        public PessoaHistoricoBase()
            : base()
        {
        }

        #endregion
    }
}
