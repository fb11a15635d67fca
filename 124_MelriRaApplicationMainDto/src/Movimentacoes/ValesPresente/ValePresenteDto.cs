/*
 * Carries one voucher record as settable properties: Adquirente, Valor, NomeUsuario, Documento,
 * the nested Efetivacao, Cancelamento, Movimentacao and Quitacao records, CentroCusto, PlanoConta,
 * the Contas and Parcelas sequences, and the ContraVale and ValeOrigem codes. Every
 * reference-typed field starts as a Null subtype instance or an empty sequence, so a read before
 * any assignment returns an object rather than null. ValeOrigemToText derives a display sentence
 * from ValeOrigem each time it is read.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente
{
    /// <summary>
    /// KnownType registers ValePresenteDtoNull with DataContractSerializer so a payload of that
    /// subtype can be read where ValePresenteDto is declared.
    /// </summary>
    [KnownType(typeof(ValePresenteDtoNull))]
    public class ValePresenteDto : EntityDto
    {
        PessoaDto _adquirente = new PessoaDtoNull();
        decimal _valor;
        string _nomeUsuario = string.Empty;
        string _documento = string.Empty;
        /// <summary>
        /// Nested records start as their Null subtypes; for example, Cancelamento.Motivo reads as
        /// an empty string without a null check until a real cancellation is assigned.
        /// </summary>
        ValePresenteEfetivacaoDto _efetivacao = new ValePresenteEfetivacaoDtoNull();
        ValePresenteCancelamentoDto _cancelamento = new ValePresenteCancelamentoDtoNull();
        ValePresenteMovimentacaoDto _movimentacao = new ValePresenteMovimentacaoDtoNull();
        ValePresenteQuitacaoDto _quitacao = new ValePresenteQuitacaoDtoNull();
        CentroCustoDto _centroCusto = new CentroCustoDtoNull();
        PlanoContaDto _planoConta = new PlanoContaDtoNull();
        /// <summary>
        /// IEnumerable&lt;T&gt; is covariant, so an empty sequence of ContaDtoNull can be stored as
        /// IEnumerable&lt;ContaDto&gt;; enumerating it yields no items.
        /// </summary>
        IEnumerable<ContaDto> _contas = Enumerable.Empty<ContaDtoNull>();
        IEnumerable<PagamentoRecebimentoDto> _parcelas = Enumerable.Empty<PagamentoRecebimentoDto>();
        string _contraVale = string.Empty;
        string _valeOrigem = string.Empty;

        public virtual PessoaDto Adquirente
        {
            get { return _adquirente; }
            set { _adquirente = value; }
        }

        public virtual decimal Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }

        public virtual string NomeUsuario
        {
            get { return _nomeUsuario; }
            set { _nomeUsuario = value; }
        }

        public virtual string Documento
        {
            get { return _documento; }
            set { _documento = value; }
        }

        public virtual ValePresenteEfetivacaoDto Efetivacao
        {
            get { return _efetivacao; }
            set { _efetivacao = value; }
        }

        public virtual ValePresenteCancelamentoDto Cancelamento
        {
            get { return _cancelamento; }
            set { _cancelamento = value; }
        }

        public virtual ValePresenteMovimentacaoDto Movimentacao
        {
            get { return _movimentacao; }
            set { _movimentacao = value; }
        }

        public virtual ValePresenteQuitacaoDto Quitacao
        {
            get { return _quitacao; }
            set { _quitacao = value; }
        }

        public virtual CentroCustoDto CentroCusto
        {
            get { return _centroCusto; }
            set { _centroCusto = value; }
        }

        public virtual PlanoContaDto PlanoConta
        {
            get { return _planoConta; }
            set { _planoConta = value; }
        }

        public virtual IEnumerable<ContaDto> Contas
        {
            get { return _contas; }
            set { _contas = value; }
        }

        public virtual IEnumerable<PagamentoRecebimentoDto> Parcelas
        {
            get { return _parcelas; }
            set { _parcelas = value; }
        }

        public virtual string ContraVale
        {
            get { return _contraVale; }
            set { _contraVale = value; }
        }

        public virtual string ValeOrigem
        {
            get { return _valeOrigem; }
            set { _valeOrigem = value; }
        }

        /// <summary>
        /// This property has no setter and no backing field, and it rebuilds the text on each read.
        /// With ValeOrigem = "123" it returns "Originado através do vale presente 123"; with the
        /// empty default, the text ends in a trailing space.
        /// </summary>
        public virtual string ValeOrigemToText
        {
            get { return $"Originado através do vale presente {ValeOrigem}"; }
        }
    }
}
