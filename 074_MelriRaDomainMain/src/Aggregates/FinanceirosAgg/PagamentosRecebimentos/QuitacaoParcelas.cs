/*
 * Settles a set of pending installments against one amount, earliest due date first. The
 * constructor checks the parcels. SimularQuitacao and Executar then walk the same ordered loop:
 * each parcel the remaining amount covers is settled in full, the first one it does not cover is
 * settled partially, and the loop stops. Executar records settled parcels in ParcelasQuitadas,
 * which drives ValorRemanescente, while simulation records them in ParcelasQuitacaoSimuladas. The
 * settlement steps are virtual hooks that delegate to the parcel, so subclasses can redirect them.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    using Contas;
    using CadastrosAgg.Pessoas;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Validation;
    using Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
    using Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

    public class QuitacaoParcelas : Quitacao
    {

        #region Atributos

        /// <summary>
        /// Kept in the order the caller gave and sorted by due date on each read through
        /// ParcelasPendentes.
        /// </summary>
        private readonly IEnumerable<Parcela> _parcelasPendentes;
        private Parcela _parcelaPendente;
        private List<Parcela> _parcelasQuitadas;
        private List<Parcela> _parcelasQuitacaoSimuladas;
        private bool _abaterJuro;
        private bool _abaterMulta;

        #endregion

        #region Construtores

        public QuitacaoParcelas(
            IEnumerable<Parcela> parcelasPendentes,
            decimal valor,
            TipoOperacao tipoOperacao,
            EspeciePagamento especie, 
            Conta conta,
            DateTime data,
            DateTime vencimentoProximaParcela,
            Pessoa empresa,
            string nomeUsuario, 
            bool abaterJuro,
            bool abaterMulta)
            : base(valor, tipoOperacao, especie, conta, data, vencimentoProximaParcela, empresa, nomeUsuario)
        {
            this._parcelasQuitadas = new List<Parcela>();
            this._parcelasQuitacaoSimuladas = new List<Parcela>();

            var parcelasLista = parcelasPendentes.ToListEmptyWhenNull();
            // A settlement needs at least one parcel, and every parcel must be in the Pendente
            // situation. If either check fails, construction stops with the invalid-argument
            // message.
            AssertionConcern.AssertArgumentTrue(parcelasLista.Any(),
                                                  String.Format(Messages.exception_Invalido,
                                                                "ParcelasPendentes",
                                                                "Quitacao"));
            AssertionConcern.AssertArgumentTrue(parcelasLista.All(x => x.Situacao is Pendente),
                                                 String.Format(Messages.exception_Invalido,
                                                               "ParcelasPendentes",
                                                               "Quitacao"));
            this._parcelasPendentes = parcelasLista;

            this.AbaterJuro = abaterJuro;
            this.AbaterMulta = abaterMulta;
        }

        public QuitacaoParcelas()
        {
            this.ConstructorBase();
        }

        #endregion

        #region Propriedades

        public virtual IEnumerable<Parcela> ParcelasPendentes
        {
            // Sorted on every access, so both loops reach the earliest due parcel first.
            get { return this._parcelasPendentes.OrderBy(x => x.Vencimento); }
        }

        public virtual Parcela ParcelaPendente
        {
            get { return this._parcelaPendente; }
            protected set { this._parcelaPendente = value; }
        }

        public virtual List<Parcela> ParcelasQuitadas
        {
            get { return this._parcelasQuitadas; }
            protected set { this._parcelasQuitadas = value; }
        }

        public virtual List<Parcela> ParcelasQuitacaoSimuladas
        {
            get { return this._parcelasQuitacaoSimuladas; }
            protected set { this._parcelasQuitacaoSimuladas = value; }
        }

        public virtual decimal ValorTotalParcelasQuitadas
        {
            get { return this.ParcelasQuitadas.Sum(p => p.ValorQuitacao); }
        }

        public virtual decimal ValorRemanescente
        {
            // Recomputed on each access as the operation's base value minus the ValorQuitacao of
            // every parcel settled so far. For example, a base of 150 after one parcel recorded at
            // 100 leaves 50.
            get { return this.TipoOperacao.ObterValorParaCalculoRemanescente() - this.ValorTotalParcelasQuitadas; }
        }

        public virtual bool AbaterJuro
        {
            get { return this._abaterJuro; }
            protected set { this._abaterJuro = value; }
        }

        public virtual bool AbaterMulta
        {
            get { return this._abaterMulta; }
            protected set { this._abaterMulta = value; }
        }

        #endregion

        #region Comportamentos

        public override void SimularQuitacao(Func<Parcela, int> obterProximaOrdem)
        {
            // The operation total is set to the calculated value summed over all pending parcels,
            // not only over those the amount covers.
            this.TipoOperacao.AjustarTotalValorOperacao(this.ParcelasPendentes.Sum(a => this.TipoOperacao.Calcular(a.ValorTotal)));

            foreach (var parcela in this.ParcelasPendentes)
            {
                // Sets ValorCalculadoParcela for this parcel, which the comparison below reads.
                this.TipoOperacao.CalcularValoresParcela(parcela.ValorTotal);

                if (this.ValorRemanescente >= this.TipoOperacao.ValorCalculadoParcela)
                {
                    this.SimularQuitacao(parcela);
                    this.ParcelasQuitacaoSimuladas.Add(parcela);
                }
                else
                {
                    // A zero remainder settles nothing more. A positive remainder that falls short
                    // of the parcel settles it partially, with ValorDiferenca holding the
                    // shortfall, and the parcel this returns is kept in ParcelaPendente.
                    if (this.ValorRemanescente > 0)
                    {
                        this.ValorDiferenca = this.TipoOperacao.ValorCalculadoParcela - this.ValorRemanescente;
                        this.ParcelaPendente = this.SimularQuitacaoParcial(parcela, obterProximaOrdem);
                        this.ParcelasQuitacaoSimuladas.Add(parcela);
                    }

                    // Stops after the first parcel that is not fully covered, so later parcels
                    // stay untouched and the order callback runs at most once.
                    break;
                }
            }
        }

        public override void Reset()
        {
            // Clears only the partial-settlement outcome; both parcel lists keep their entries.
            this.ValorDiferenca = 0;
            this.ParcelaPendente = null;
        }

        public virtual void SimularQuitacao(Parcela parcela)
        {
            parcela.SimularQuitacao(this);
        }

        public virtual Parcela SimularQuitacaoParcial(Parcela parcela, Func<Parcela, int> obterProximaOrdem)
        {
            return parcela.SimularQuitacaoParcial(this, obterProximaOrdem(parcela));
        }

        public override void Executar(Func<Parcela, int> obterProximaOrdem)
        {
            // Same loop as the simulation, but it settles for real and adds each parcel to
            // ParcelasQuitadas, which lowers ValorRemanescente for the next parcel. Example: with
            // 150 remaining and two parcels calculated at 100 each, if the first is recorded at
            // 100, the second sees 50, gets ValorDiferenca 50 and is settled partially.
            this.TipoOperacao.AjustarTotalValorOperacao(this.ParcelasPendentes.Sum(a => this.TipoOperacao.Calcular(a.ValorTotal)));

            foreach (var parcela in this.ParcelasPendentes)
            {
                this.TipoOperacao.CalcularValoresParcela(parcela.ValorTotal);

                if (this.ValorRemanescente >= this.TipoOperacao.ValorCalculadoParcela)
                {
                    this.Quitar(parcela);
                    this.ParcelasQuitadas.Add(parcela);
                }
                else
                {
                    if (this.ValorRemanescente > 0)
                    {
                        this.ValorDiferenca = this.TipoOperacao.ValorCalculadoParcela - this.ValorRemanescente;
                        this.ParcelaPendente = this.QuitarParcial(parcela, obterProximaOrdem);
                        this.ParcelasQuitadas.Add(parcela);
                    }
                    break;
                }
            }
        }

        public virtual void Quitar(Parcela parcela)
        {
            parcela.Quitar(this);
        }

        /// <summary>
        /// The callback receives the parcel being split and returns the order number passed to its
        /// partial settlement.
        /// </summary>
        public virtual Parcela QuitarParcial(Parcela parcela, Func<Parcela, int> obterProximaOrdem)
        {
            return parcela.QuitarParcial(this, obterProximaOrdem(parcela));
        }

        #endregion
    }
}
