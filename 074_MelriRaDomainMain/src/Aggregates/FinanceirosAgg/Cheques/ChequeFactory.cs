/*
 * Builds a cheque in fluent style. Each Setar method stores one value in a private field and
 * returns the same factory, so calls can be chained. Criar then reads all the fields at once to
 * construct either a ChequeEmitido or a ChequeRecebido. Setters can be called in any order and
 * more than once, and the last call wins. Fields never set keep their defaults (null, zero, false
 * or DateTime.MinValue) when Criar runs. Ativo, Versao and Id come from the factory base, not from
 * these setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public class ChequeFactory : FactoryEntityBase<ChequeFactory>
    {
        SituacaoCheque _situacao;
        Banco _banco;
        string _agencia, _conta, _numero;
        decimal _valor;
        /// <summary>
        /// If _preDatado is left at its default of DateTime.MinValue, the created cheque starts as
        /// Emitido or Recebido rather than PreDatado.
        /// </summary>
        DateTime _emissao, _preDatado;
        PessoaCheque _emissorCheque;
        PessoaChequeReferencia _empresaReferencia, _pessoaReferencia;
        IEnumerable<ObjectId> _parcelasReferencia;
        /// <summary>
        /// Defaults to false, so Criar builds a ChequeRecebido unless SetarChequeEmitido(true) was
        /// called.
        /// </summary>
        bool _isChequeEmitido;
        string _nomeUsuario;
        string _observacao;

        public virtual ChequeFactory SetarSituacao(SituacaoCheque situacao)
        {
            _situacao = situacao;
            return this;
        }

        /// <summary>
        /// This setter and SetarCodigoBanco both write _banco, so whichever is called later decides
        /// the bank. Here the lookup is by sequential id.
        /// </summary>
        public virtual ChequeFactory SetarIdSequencialBanco(long idBanco)
        {
            _banco = (Banco)BancoValueObjectService.ObterBancoPorIdSequencial(idBanco);
            return this;
        }

        public virtual ChequeFactory SetarCodigoBanco(long codigoBanco)
        {
            // The code is converted with ToInt before the lookup, and the result is cast to Banco.
            _banco = (Banco)BancoValueObjectService.ObterBancoPorCodigo(codigoBanco.ToInt());
            return this;
        }

        public virtual ChequeFactory SetarAgencia(string agencia)
        {
            _agencia = agencia;
            return this;
        }

        public virtual ChequeFactory SetarConta(string conta)
        {
            _conta = conta;
            return this;
        }

        public virtual ChequeFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }

        public virtual ChequeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public virtual ChequeFactory SetarEmissao(DateTime emissao)
        {
            _emissao = emissao;
            return this;
        }

        public virtual ChequeFactory SetarPreDatado(DateTime preDatado)
        {
            _preDatado = preDatado;
            return this;
        }

        public virtual ChequeFactory SetarEmissorCheque(PessoaCheque emissorCheque)
        {
            _emissorCheque = emissorCheque;
            return this;
        }

        public virtual ChequeFactory SetarEmpresaReferencia(PessoaChequeReferencia empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual ChequeFactory SetarPessoaReferencia(PessoaChequeReferencia pessoaReferencia)
        {
            _pessoaReferencia = pessoaReferencia;
            return this;
        }

        public virtual ChequeFactory SetarParcelas(IEnumerable<string> parcelas)
        {
            // Select is deferred, so ObjectId.Parse runs only when the sequence is enumerated, and
            // again on each enumeration. A string that is not a valid ObjectId throws at that
            // point, not here.
            _parcelasReferencia = parcelas.ToListEmptyWhenNull().Select(ObjectId.Parse);
            return this;
        }

        public virtual ChequeFactory SetarChequeEmitido(bool isChequeEmitido)
        {
            _isChequeEmitido = isChequeEmitido;
            return this;
        }

        public virtual ChequeFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        public virtual ChequeFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        /// <summary>
        /// Each call constructs a new cheque from the current field values. The factory keeps its
        /// fields afterwards, so a second call repeats them.
        /// </summary>
        public virtual Cheque Criar()
        {
            // This flag alone picks the subtype. Both branches pass the same arguments in the same
            // order.
            if (_isChequeEmitido)
                return new ChequeEmitido(_banco, _agencia, _conta, _numero, _valor, _emissao, _preDatado, _nomeUsuario,
                    _emissorCheque, _empresaReferencia, _pessoaReferencia, _parcelasReferencia, _observacao, Ativo,
                    Versao, Id);

            return new ChequeRecebido(_banco, _agencia, _conta, _numero, _valor, _emissao, _preDatado, _nomeUsuario,
                _emissorCheque, _empresaReferencia, _pessoaReferencia, _parcelasReferencia, _observacao, Ativo,
                Versao, Id);
        }
    }
}
