/*
 * Represents one instalment of a receivable: order, due date, amount, interest rate, receipt
 * species, reference, note and the account it is paid into. Instances come from a mutable builder:
 * Criar returns an empty object, each Com method sets one value and returns the same object, and
 * Build passes everything to the full constructor to make the instance that is used. The
 * constructor picks the selected account from the supplied list, and that selection decides
 * through a change callback whether a bank slip is generated. WhenPropertyChanged lets callers
 * watch bound edits such as due date or amount as an Rx stream.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.ComponentModel;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using System.Reactive.Linq;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class Parcela : BindableBase
    {
        public Parcela()
        {
        }

        /// <summary>
        /// Every value is assigned here except Conta, which is used only to find the matching entry
        /// in contas.
        /// </summary>
        public Parcela(int ordem, DateTime vencimento, decimal valor, EspecieRecebimento especie,
            IEnumerable<ContaViewModel> contas, long referencia, decimal taxaJuro, Conta conta, string observacao)
        {
            Ordem = ordem;
            Vencimento = vencimento;
            Valor = valor;
            Especie = especie;
            Contas = contas;
            // With a related account, the entry with the same Id is chosen; with none, the first
            // entry is. contas must not be null, since FirstOrDefault throws on a null source.
            ContaSelecionada = conta.IsNotNull() ? Contas.FirstOrDefault(x => x.Id.Equals(conta.Id)) : Contas.FirstOrDefault();
            Referencia = referencia;
            TaxaJuro = taxaJuro;
            Observacao = observacao;
        }

        public int Ordem { get; protected set; }

        /// <summary>
        /// Vencimento and Valor raise PropertyChanged, so grid edits reach subscribers of
        /// WhenPropertyChanged.
        /// </summary>
        public DateTime Vencimento
        {
            get
            {
                return GetProperty(() => Vencimento);
            }
            set
            {
                SetProperty(() => Vencimento, value);
            }
        }

        public decimal Valor
        {
            get
            {
                return GetProperty(() => Valor);
            }
            set
            {
                SetProperty(() => Valor, value);
            }
        }

        /// <summary>
        /// Plain auto-properties such as this one raise no change notification.
        /// </summary>
        public decimal TaxaJuro { get; set; }

        public EspecieRecebimento Especie { get; protected set; }

        public IEnumerable<ContaViewModel> Contas { get; protected set; }

        public ContaViewModel ContaSelecionada
        {
            get
            {
                return GetProperty(() => ContaSelecionada);
            }
            set
            {
                // DevExpress runs the callback only when the value actually changes. Re-selecting
                // the same account therefore leaves a GerarBoleto the user has switched off as it
                // is.
                SetProperty(() => ContaSelecionada, value,
                    () => { GerarBoleto = ContaSelecionada.Conta.Is<AgenciaBoleto>();
                        GerarBoletoVisivel = ContaSelecionada.Conta.Is<AgenciaBoleto>();
                    });
            }
        }

        public long Referencia { get; protected set; }

        /// <summary>
        /// Public setter, unlike the other values; the built instance receives null here because
        /// the constructor skips it.
        /// </summary>
        public Conta Conta { get; set; }

        public string Observacao { get; protected set; }

        public bool GerarBoleto
        {
            get
            {
                return GetProperty(() => GerarBoleto);
            }
            set
            {
                SetProperty(() => GerarBoleto, value);
            }
        }

        public bool GerarBoletoVisivel
        {
            get
            {
                return GetProperty(() => GerarBoletoVisivel);
            }
            set
            {
                SetProperty(() => GerarBoletoVisivel, value);
            }
        }
        
        /// <summary>
        /// Cria uma instância
        /// </summary>
        /// <returns></returns>
        public static Parcela Criar()
        {
            return new Parcela();
        }

        /// <summary>
        /// Informa a ordem da parecla a partir de 1
        /// </summary>
        /// <param name="ordem"></param>
        public Parcela ComOrdem(int ordem)
        {
            // Also used by Build, so the order reaches the final instance even though it is not
            // bound.
            Ordem = ordem;
            return this;
        }

        /// <summary>
        /// Informa o vencimento da parcela
        /// </summary>
        /// <param name="vencimento"></param>
        /// <returns></returns>
        public Parcela ComVencimento(DateTime vencimento)
        {
            Vencimento = vencimento;
            return this;
        }

        /// <summary>
        /// Informa o valor da parcela
        /// </summary>
        /// <param name="valor"></param>
        /// <returns></returns>
        public Parcela ComValor(decimal valor)
        {
            Valor = valor;
            return this;
        }

        /// <summary>
        /// Informa a taxa de juros
        /// </summary>
        /// <param name="taxaJuro"></param>
        /// <returns></returns>
        public Parcela ComTaxaJuro(decimal taxaJuro)
        {
            TaxaJuro = taxaJuro;
            return this;
        }

        /// <summary>
        /// Informa a especie
        /// </summary>
        /// <param name="especie"></param>
        /// <returns></returns>
        public Parcela ComEspecie(EspecieRecebimento especie)
        {
            Especie = especie;
            return this;
        }

        /// <summary>
        /// Informa lista com as contas disponíveis
        /// </summary>
        /// <param name="contas"></param>
        /// <returns></returns>
        public Parcela ComContas(IEnumerable<ContaViewModel> contas)
        {
            // Must be set before Build, because the constructor reads the first or matching entry
            // from this list.
            Contas = contas;
            return this;
        }

        /// <summary>
        /// Informa a conta relacionada
        /// </summary>
        /// <param name="conta"></param>
        /// <returns></returns>
        public Parcela ComContaRelacionada(Conta conta)
        {
            // Only used by Build to choose the matching entry in Contas; it does not become
            // ContaSelecionada by itself.
            Conta = conta;
            return this;
        }

        /// <summary>
        /// Informa a referencia
        /// </summary>
        /// <param name="referencia"></param>
        /// <returns></returns>
        public Parcela ComReferencia(long referencia)
        {
            Referencia = referencia;
            return this;
        }

        /// <summary>
        /// Informa a observacao
        /// </summary>
        /// <param name="observacao"></param>
        /// <returns></returns>
        public Parcela ComObservacao(string observacao)
        {
            Observacao = observacao;
            return this;
        }

        /// <summary>
        /// Cria uma nova instância de Parcela com os dados informados 
        /// </summary>
        /// <returns></returns>
        public Parcela Build()
        {
            // The result is a separate object; ContaSelecionada, GerarBoleto and
            // GerarBoletoVisivel are recalculated from the copied values, not taken from this
            // builder.
            return new Parcela(Ordem, Vencimento, Valor, Especie, Contas, Referencia, TaxaJuro, Conta, Observacao);
        }

        //http://stackoverflow.com/questions/7196036/how-to-use-system-reactive-to-listen-for-observableobject#answer-7201086
        public IObservable<System.Reactive.EventPattern<System.ComponentModel.PropertyChangedEventArgs>> WhenPropertyChanged
        {
            get
            {
                // Each subscription attaches its own PropertyChanged handler and detaches it when
                // disposed; the trailing Select passes each event pattern through unchanged.
                return Observable
                    .FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>
                        (h => PropertyChanged += h, h => PropertyChanged -= h)
                    .Select(x => x);
            }
        }
    }
}
