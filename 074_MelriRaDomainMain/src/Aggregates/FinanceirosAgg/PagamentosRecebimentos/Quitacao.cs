/*
 * Defines the abstract base for settling payment or receipt installments. It holds the amount,
 * operation type, payment kind, account, dates, company and user name, and validates them once in
 * the protected constructor. The actual work is left to derived types through Executar,
 * SimularQuitacao and Reset. Executar and SimularQuitacao both take a caller-supplied callback
 * that maps a Parcela to an Int32.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Contas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
    {
    /// <summary>
    /// Every property has a protected setter, so after construction only derived classes can change
    /// these values.
    /// </summary>
    public abstract class Quitacao
        {
        #region Propriedades Publicas

        /// <summary>Propriedade publica virtual decimal</summary>
        public virtual Decimal Valor { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>Propriedade publica virtual TipoOperacao</summary>
        public virtual TipoOperacao TipoOperacao { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>Propriedade publica virtual especiePagamento</summary>
        public virtual EspeciePagamento Especie { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>Propriedade publica virtual Conta</summary>
        public virtual Conta Conta { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>Propriedade publica virtual Data</summary>
        public virtual DateTime Data { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>Propriedade publica virtual DateTime</summary>
        public virtual DateTime VencimentoProximaParcela { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>Propriedade publica virtual pessoa</summary>
        public virtual Pessoa Empresa { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>Propriedade publica virtual string</summary>
        public virtual string NomeUsuario { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>Propriedade publica virtual decimal</summary>
        public virtual Decimal ValorDiferenca { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        #endregion

        #region Construtores

        /// <summary>
        /// The guards run before any assignment, so a rejected argument leaves no property set.
        /// Data and VencimentoProximaParcela are accepted without checks, and ValorDiferenca is not
        /// assigned here, so it keeps its default of zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Quitacao(Decimal valor, TipoOperacao tipoOperacao, EspeciePagamento especie, Conta conta, DateTime data, DateTime vencimentoProximaParcela, Pessoa empresa, String nomeUsuario)
            {
            // Rejects zero and negative amounts: a valor of 0 or -10.5 fails, while 0.01 passes.
            AssertionConcern.AssertArgumentFalse(valor <= 0, string.Format(Messages.exception_Invalido, "Valor", "Quitacao"));
            AssertionConcern.AssertArgumentNotNull(tipoOperacao, string.Format(Messages.exception_Invalido, "TipoOperacao", "Quitacao"));
            AssertionConcern.AssertArgumentNotNull(especie, string.Format(Messages.exception_Invalido, "Especie", "Quitacao"));
            AssertionConcern.AssertArgumentNotNull(conta, string.Format(Messages.exception_Invalido, "Conta", "Quitacao"));
            // The company must satisfy Is<Emitente>(); any other kind of Pessoa is refused.
            AssertionConcern.AssertArgumentTrue(empresa.Is<Emitente>(), String.Format(Messages.exception_Invalido, "Emitente", "Quitacao"));
            // A minimum length of 1 rejects an empty user name, and the upper bound of
            // Int32.MaxValue sets no practical limit.
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "NomeUsuario", "Quitacao"));

            Valor = valor;
            TipoOperacao = tipoOperacao;
            Especie = especie;
            Conta = conta;
            Data = data;
            VencimentoProximaParcela = vencimentoProximaParcela;
            Empresa = empresa;
            NomeUsuario = nomeUsuario;
            }

        /// <summary>
        /// Skips every guard, so an instance built this way holds defaults: a zero amount,
        /// DateTime.MinValue dates and null references.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Quitacao()
            {
            }
        #endregion Construtores

        #region Assinaturas

        /// <summary>
        /// Executar a quitação
        /// </summary>
        public abstract void Executar(Func<Parcela, Int32> obterProximaOrdem);

        
        /// <summary>
        /// Simular a quitação
        /// </summary>
        public abstract void SimularQuitacao(System.Func<Parcela, System.Int32> obterProximaOrdem);

        /// <summary>
        /// Unlike Executar and SimularQuitacao, Reset takes no ordering callback.
        /// </summary>
        public abstract void Reset();
        #endregion
        }
    }
