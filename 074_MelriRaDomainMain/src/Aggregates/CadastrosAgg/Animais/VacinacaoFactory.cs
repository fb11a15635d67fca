/*
 * Builds Vacinacao records fluently: each setter stores one value and returns the same factory for
 * chaining, and Criar hands every stored value to the Vacinacao constructor in one call; unset
 * values reach it as their defaults.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class VacinacaoFactory : FactoryEntityBase<VacinacaoFactory>
    {
        /// <summary>
        /// Starts as an empty array so Criar never passes a null item list when AdicionarItens is
        /// skipped or only given null.
        /// </summary>
        private IItem[] _itens = new IItem[0];
        private string _lote;
        private string _laboratorio;
        private string _veterinario;
        private int _numeroDose;
        private string _observacao;
        private DateTime _dataAplicacao;
        private bool _agendado;
        private bool _aplicado;
        private long _faturado;

        public virtual VacinacaoFactory AdicionarItens(params IItem[] itens)
        {
            // A null argument keeps the earlier items instead of clearing them, while a call with
            // no arguments passes an empty array and does replace them.
            if (HelperObject.IsNull(itens))
                return this;

            // Stores the array reference itself, so if the caller passes an array and later
            // changes it, Criar sees those changes.
            _itens = itens;
            return this;
        }

        public virtual VacinacaoFactory SetarLote(string lote)
        {
            _lote = lote;
            return this;
        }

        public virtual VacinacaoFactory SetarLaboratorio(string laboratorioNome)
        {
            _laboratorio = laboratorioNome;
            return this;
        }

        public virtual VacinacaoFactory SetarVeterinarioReferencia(string veterinarioReferencia)
        {
            _veterinario = veterinarioReferencia;
            return this;
        }

        public virtual VacinacaoFactory SetarNumeroDose(int numeroDose)
        {
            _numeroDose = numeroDose;
            return this;
        }

        public virtual VacinacaoFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        public virtual VacinacaoFactory SetarDataAplicacao(DateTime dataAplicacao)
        {
            _dataAplicacao = dataAplicacao;
            return this;
        }

        public virtual VacinacaoFactory SetarAgendado(bool agendado)
        {
            _agendado = agendado;
            return this;
        }

        public virtual VacinacaoFactory SetarAplicada(bool aplicada)
        {
            _aplicado = aplicada;
            return this;
        }
        public virtual VacinacaoFactory SetarFaturado(long faturado)
        {
            _faturado = faturado;
            return this;
        }

        public virtual Vacinacao Criar()
        {

            // Arguments are positional and several are strings, so this order alone decides which
            // value lands in which constructor parameter; swapping two strings would still
            // compile.
            return new Vacinacao(_itens, _lote, _laboratorio, _veterinario, _numeroDose, _observacao, _dataAplicacao, _agendado,_aplicado,_faturado);
        }
    }
}
