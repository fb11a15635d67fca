/*
 * Collects the inputs for a settlement through chained setters, then picks which Quitacao subtype
 * to build in Criar based on three boolean flags. Callers add installments, set the amount,
 * operation type, payment kind, account, dates, company and user name, and may also set a single
 * Parcela and the flags, calling Criar last. Every setter returns the same factory instance and
 * overwrites the previous value. None of them validates its input.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Contas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
    {
    /// <summary>
    /// State persists across calls, so reusing one instance for a second Criar carries over earlier
    /// installments and flags.
    /// </summary>
    public class QuitacaoFactory
        {
        #region Campos
        /// <summary>
        /// Being readonly fixes only the list reference. Its contents grow with each
        /// AdicionarParcela or AdicionarParcelas call and are never cleared by this class.
        /// </summary>
        private readonly List<Parcela> _itens;
        private Decimal _valor;
        private TipoOperacao _tipoOperacao;
        private EspeciePagamento _especiePagamento;
        private Conta _conta;
        private DateTime _data;
        private DateTime _vencimentoProximaParcela;
        private Pessoa _empresa;
        private String _nomeUsuario;
        /// <summary>
        /// This single installment is used only by the boleto return-file branch of Criar; every
        /// other branch uses _itens instead.
        /// </summary>
        private Parcela _parcela;
        /// <summary>
        /// The flags default to false, so with none set Criar falls through to QuitacaoParcelas.
        /// </summary>
        private Boolean _quitarParcelaBoletoArquivoRetorno;
        private Boolean _comExtratoBancario;
        private Boolean _comGeracaoParcelasCartaoECarteiraDigital;
        /// <summary>
        /// _abaterJuro and _abaterMulta reach only the QuitacaoParcelas branch of Criar.
        /// </summary>
        private Boolean _abaterJuro;
        private Boolean _abaterMulta;
        #endregion

        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuitacaoFactory()
            {
            _itens = new List<Parcela>();
            }
        #endregion

        #region Funcoes

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory AdicionarParcela(Parcela item)
            {
            // When item.IsNull() is true, the item is skipped and the factory is still returned,
            // so the chain continues.
            if (item.IsNull()) return this;

            _itens.Add(item);
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory AdicionarParcelas(IEnumerable<Parcela> itens)
            {
            if (itens.IsNull()) return this;

            // Duplicates are not filtered: adding the same Parcela twice leaves it in the list
            // twice.
            _itens.AddRange(itens);
            return this;
            }


        /// <summary>
        /// The amount is stored as given, including zero or negative values; the last call wins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarValor(Decimal valor)
            {
            _valor = valor;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarTipoOperacao(TipoOperacao tipoOperacao)
            {
            _tipoOperacao = tipoOperacao;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarEspeciePagamento(EspeciePagamento especiePagamento)
            {
            _especiePagamento = especiePagamento;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarConta(Conta conta)
            {
            _conta = conta;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarData(DateTime data)
            {
            _data = data;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarVencimentoProximaParcela(DateTime vencimentoProximaParcela)
            {
            _vencimentoProximaParcela = vencimentoProximaParcela;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarEmpresa(Pessoa empresa)
            {
            _empresa = empresa;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarNomeUsuario(String nomeUsuario)
            {
            _nomeUsuario = nomeUsuario;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarParcela(Parcela parcela)
            {
            _parcela = parcela;
            return this;
            }

        /// <summary>
        /// In Criar this flag takes precedence over all the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarQuitarParcelaBoletoArquivoRetorno(Boolean quitarParcelaBoletoArquivoRetorno)
            {
            _quitarParcelaBoletoArquivoRetorno = quitarParcelaBoletoArquivoRetorno;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarComExtratoBancario(Boolean comExtratoBancario)
            {
            _comExtratoBancario = comExtratoBancario;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarComGeracaoParcelasCartaoECarteiraDigital(Boolean comGeracaoParcelasCartaoECarteiraDigital)
            {
            _comGeracaoParcelasCartaoECarteiraDigital = comGeracaoParcelasCartaoECarteiraDigital;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarAbaterJuro(Boolean abaterJuro)
            {
            _abaterJuro = abaterJuro;
            return this;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual QuitacaoFactory SetarAbaterMulta(Boolean abaterMulta)
            {
            _abaterMulta = abaterMulta;
            return this;
            }

        /// <summary>Criar</summary>
        /// <returns>Quitacao</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Quitacao Criar()
            {
            // Branch order sets the priority. For example, if both _comExtratoBancario and
            // _comGeracaoParcelasCartaoECarteiraDigital are true, the extrato branch returns first
            // and the card and wallet flag is never read.
            if (_quitarParcelaBoletoArquivoRetorno)
                {
                // Passes _parcela rather than _itens, so installments added through
                // AdicionarParcela play no part in this case.
                return new QuitacaoParcelaRecebimentoBoletoArquivoRetorno(_parcela, _valor, _tipoOperacao, _especiePagamento, _conta, _data, _vencimentoProximaParcela, _empresa, _nomeUsuario);
                }
            if (_comExtratoBancario)
                {
                // Reached only when the extrato flag is set and the boleto flag is not.
                return new QuitacaoComExtratoBancario(_itens, _valor, _tipoOperacao, _especiePagamento, _conta, _data, _vencimentoProximaParcela, _empresa, _nomeUsuario);
                }

            if (_comGeracaoParcelasCartaoECarteiraDigital)
                {
                return new QuitacaoComGeracaoParcelasCartaoECarteiraDigital(_itens, _valor, _tipoOperacao, _especiePagamento, _conta, _data, _vencimentoProximaParcela, _empresa, _nomeUsuario);
                }

            // This is the default when no flag is true, and it is the only branch that receives
            // the juro and multa abatement flags.
            return new QuitacaoParcelas(_itens, _valor, _tipoOperacao, _especiePagamento, _conta, _data, _vencimentoProximaParcela, _empresa, _nomeUsuario, _abaterJuro, _abaterMulta);
            }
        #endregion

        }
    }
