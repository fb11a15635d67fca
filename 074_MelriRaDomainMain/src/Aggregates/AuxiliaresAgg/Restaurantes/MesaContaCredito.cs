/*
 * Holds one credit amount recorded against a numbered table or tab, with its receipt type, the
 * user name and up to five optional payment-transaction records. Instances are built in two ways:
 * the full constructor takes every value at once, or Criar returns an empty instance whose fluent
 * Com methods each set one property and return the same object. Build then copies those properties
 * into a fresh instance through the full constructor. After creation, the void Setar methods and
 * Transferir change state in place, and the credit-used flag is changed only through its two Setar
 * methods.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    /// <summary>
    /// Entity stored under the collection name given in the attribute; every property has a
    /// protected setter, so outside code changes values only through the methods below.
    /// </summary>
    [CollectionName("MesaContaCreditos")]
    public class MesaContaCredito : EntityBase, IEntityEmpresa
    {
        #region Att.        

        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }
        public virtual long NumeroMesaConta { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual EspecieRecebimento EspecieRecebimento { get; protected set; }
        /// <summary>
        /// Takes no constructor parameter, so every new instance starts as false; only
        /// SetarCreditoUtilizado and SetarCreditoNaoUtilizado change it.
        /// </summary>
        public virtual bool CreditoUtilizado { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        /// <summary>
        /// Five separate payment-detail slots, all optional to the constructor. The two
        /// digital-wallet slots share the type InformacaoTransacaoCarteiraDigital, so only the
        /// property used tells a Shipay record from the other wallet record.
        /// </summary>
        public virtual PagamentoTransacao PagamentoTransacaoTerminalPos { get; protected set; }
        public virtual RedePos PagamentoTransacaoCartaoPos { get; protected set; }
        public virtual InformacaoTransacaoCarteiraDigital PagamentoTransacaoCarteiraDigital { get; protected set; }
        public virtual InformacaoTransacaoCarteiraDigital PagamentoTransacaoCarteiraDigitalShipay { get; protected set; }
        public virtual InformacaoTransacaoTef PagamentoTransacaoCartao { get; protected set; }

        #endregion

        #region Constructors.

        /// <summary>
        /// Reached only through Criar; it sets EmpresaReferencia explicitly and leaves every other
        /// property at its type default until the Com methods fill it.
        /// </summary>
        private MesaContaCredito()
        {
            this.EmpresaReferencia = ObjectId.Empty;
        }

        /// <summary>
        /// Assigns each argument to its property as given, with no checks, so null transaction
        /// objects are stored as null. When id is omitted, Id gets default(ObjectId).
        /// </summary>
        public MesaContaCredito(ObjectId empresaReferencia, DateTime dataHora, long numeroMesaConta, decimal valor, EspecieRecebimento especieRecebimento,
            string nomeUsuario, PagamentoTransacao transacaoTerminalPos, RedePos transacaoCartaoPos, InformacaoTransacaoCarteiraDigital transacaoCarteiraDigital,
            InformacaoTransacaoCarteiraDigital transacaoCarteiraDigitalShipay, InformacaoTransacaoTef transacaoCartao, ObjectId id = default(ObjectId))
        {
            this.EmpresaReferencia = empresaReferencia;
            this.Id = id;
            this.DataHora = dataHora;
            this.NumeroMesaConta = numeroMesaConta;
            this.Valor = valor;            
            this.EspecieRecebimento = especieRecebimento;
            this.NomeUsuario = nomeUsuario;
            this.PagamentoTransacaoTerminalPos = transacaoTerminalPos;
            this.PagamentoTransacaoCartaoPos = transacaoCartaoPos;
            this.PagamentoTransacaoCarteiraDigital = transacaoCarteiraDigital;
            this.PagamentoTransacaoCarteiraDigitalShipay = transacaoCarteiraDigitalShipay;
            this.PagamentoTransacaoCartao = transacaoCartao;
        }

        #endregion

        #region Methods.

        /// <summary>
        /// Returns a new object built from the current property values, and this instance stays as
        /// it was. CreditoUtilizado is not a constructor argument, so the copy always has it false,
        /// even if SetarCreditoUtilizado was called on the source.
        /// </summary>
        public virtual MesaContaCredito Build()
        {
            return new MesaContaCredito(
                this.EmpresaReferencia,
                this.DataHora,
                this.NumeroMesaConta,
                this.Valor,
                this.EspecieRecebimento,
                this.NomeUsuario,
                this.PagamentoTransacaoTerminalPos,
                this.PagamentoTransacaoCartaoPos,
                this.PagamentoTransacaoCarteiraDigital,
                this.PagamentoTransacaoCarteiraDigitalShipay,
                this.PagamentoTransacaoCartao,
                this.Id);
        }

        /// <summary>
        /// Starting point of the fluent chain, for example
        /// Criar().ComValor(10m).ComNumeroMesaConta(5).Build().
        /// </summary>
        public static MesaContaCredito Criar()
        {
            return new MesaContaCredito();
        }

        /// <summary>
        /// Takes the reference as a string and turns it into an ObjectId through
        /// HelperObjectId.TryParseReferencia, so callers can pass identifiers in text form.
        /// </summary>
        public virtual MesaContaCredito ComEmpresaReferencia(string empresaReferencia)
        {
            this.EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }
        public virtual MesaContaCredito ComDataHora(DateTime dataHora)
        {
            this.DataHora = dataHora;
            return this;
        }

        public virtual MesaContaCredito ComNumeroMesaConta(long numeroMesaConta)
        {
            this.NumeroMesaConta = numeroMesaConta;
            return this;
        }

        public virtual MesaContaCredito ComValor(decimal valor)
        {
            this.Valor = valor;
            return this;
        }

        public virtual MesaContaCredito ComEspecieRecebimento(EspecieRecebimento especieRecebimento)
        {
            this.EspecieRecebimento = especieRecebimento;
            return this;
        }

        /// <summary>
        /// Parses the Id from text the same way as ComEmpresaReferencia; Build passes this Id on to
        /// the new instance.
        /// </summary>
        public virtual MesaContaCredito ComId(string idReferencia)
        {
            this.Id = HelperObjectId.TryParseReferencia(idReferencia);
            return this;
        }

        public virtual MesaContaCredito ComNomeUsuario(string nomeUsuario)
        {
            this.NomeUsuario = nomeUsuario;
            return this;
        }

        public virtual MesaContaCredito ComTransacaoTerminalPos(PagamentoTransacao transacaoTerminalPos)
        {
            this.PagamentoTransacaoTerminalPos = transacaoTerminalPos;
            return this;
        }

        public virtual MesaContaCredito ComTransacaoCartaoPos(RedePos transacaoCartaoPos)
        {
            this.PagamentoTransacaoCartaoPos = transacaoCartaoPos;
            return this;
        }

        public virtual MesaContaCredito ComTransacaoCarteiraDigital(InformacaoTransacaoCarteiraDigital transacaoCarteiraDigital)
        {
            this.PagamentoTransacaoCarteiraDigital = transacaoCarteiraDigital;
            return this;
        }

        public virtual MesaContaCredito ComTransacaoCarteiraDigitalShipay(InformacaoTransacaoCarteiraDigital transacaoCarteiraDigitalShipay)
        {
            this.PagamentoTransacaoCarteiraDigitalShipay = transacaoCarteiraDigitalShipay;
            return this;
        }

        public virtual MesaContaCredito ComTransacaoCartao(InformacaoTransacaoTef transacaoCarteiraCartao)
        {
            this.PagamentoTransacaoCartao = transacaoCarteiraCartao;
            return this;
        }

        /// <summary>
        /// Unlike the Com methods, this and the other Setar methods return nothing, so they cannot
        /// be chained.
        /// </summary>
        public virtual void SetarCreditoUtilizado()
        {
            this.CreditoUtilizado = true;
        }

        public virtual void SetarCreditoNaoUtilizado()
        {
            this.CreditoUtilizado = false;
        }

        /// <summary>
        /// Moves the credit to another table or tab by overwriting NumeroMesaConta alone. Value,
        /// payment records and the used flag stay unchanged.
        /// </summary>
        public virtual void Transferir(long numeroMesaContaDestino)
        {
            this.NumeroMesaConta = numeroMesaContaDestino;
        }

        /// <summary>
        /// Same assignment as ComTransacaoTerminalPos but without returning the instance, for
        /// changing an object after it is built.
        /// </summary>
        public virtual void SetarTransacaoTerminalPos(PagamentoTransacao transacaoTerminalPos)
        {
            this.PagamentoTransacaoTerminalPos = transacaoTerminalPos;
        }

        public virtual void SetarTransacaoCartaoPos(RedePos transacaoCartaoPos)
        {
            this.PagamentoTransacaoCartaoPos = transacaoCartaoPos;
        }

        public virtual void SetarTransacaoCarteiraDigital(InformacaoTransacaoCarteiraDigital transacaoCarteiraDigital)
        {
            this.PagamentoTransacaoCarteiraDigital = transacaoCarteiraDigital;
        }

        public virtual void SetarTransacaoCarteiraDigitalShipay(InformacaoTransacaoCarteiraDigital transacaoCarteiraDigitalShipay)
        {
            this.PagamentoTransacaoCarteiraDigitalShipay = transacaoCarteiraDigitalShipay;
        }

        public virtual void SetarTransacaoCartao(InformacaoTransacaoTef transacaoCartao)
        {
            this.PagamentoTransacaoCartao = transacaoCartao;
        }

        #endregion
    }
}
