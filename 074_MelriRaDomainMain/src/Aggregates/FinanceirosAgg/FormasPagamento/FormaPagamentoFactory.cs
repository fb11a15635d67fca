/*
 * Fluent builder that gathers payment-method settings in private fields and turns them into one of
 * three concrete FormaPagamento subclasses. Each Setar method only stores its argument and returns
 * the same factory, so calls chain in any order and a later call overwrites an earlier one. Criar
 * reads the fields when it is called, picks the subclass from the month flag and the interval
 * list, and passes along the inherited Ativo, Versao and Id. The setters validate nothing; checks
 * happen only in the constructors Criar calls.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento
{
    public class FormaPagamentoFactory : FactoryEntityBase<FormaPagamentoFactory>
    {
        /// <summary>
        /// Fields that are never set keep their defaults: a null description, zero for the numbers
        /// and false for the flag.
        /// </summary>
        private string _descricao;
        private int _diasPrimeiraParcela;
        private int _quantidadeParcela;
        private int _diasIntervalo;
        private decimal _taxaJuro;
        private bool _isMesReferenciaPrimeiraParcela;
        private int _mesPrimeiroVencimento;
        private int _diaPrimeiroVencimento;
        /// <summary>
        /// Starts as an empty list, so Criar can call Any() even if SetarIntervalo was never
        /// called.
        /// </summary>
        private IList<int> _intervalo = new List<int>();

        public virtual FormaPagamentoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        public virtual FormaPagamentoFactory SetarDiasPrimeiraParcela(int diasPrimeiraParcela)
        {
            _diasPrimeiraParcela = diasPrimeiraParcela;

            return this;
        }

        public virtual FormaPagamentoFactory SetarQuantidadeParcela(int quantidadeParcela)
        {
            _quantidadeParcela = quantidadeParcela;

            return this;
        }

        public virtual FormaPagamentoFactory SetarDiasIntervalo(int diasIntervalo)
        {
            _diasIntervalo = diasIntervalo;

            return this;
        }

        public virtual FormaPagamentoFactory SetarTaxaJuro(decimal taxaJuro)
        {
            _taxaJuro = taxaJuro;

            return this;
        }

        public virtual FormaPagamentoFactory SetarIsMesReferenciaPrimeiraParcela(bool isMesReferenciaPrimeiraParcela)
        {
            _isMesReferenciaPrimeiraParcela = isMesReferenciaPrimeiraParcela;

            return this;
        }

        /// <summary>
        /// Keeps the caller's list itself, so later changes to that list are seen by Criar. Passing
        /// null makes Any() in Criar throw ArgumentNullException.
        /// </summary>
        public virtual FormaPagamentoFactory SetarIntervalo(IList<int> intervalo)
        {
            _intervalo = intervalo;

            return this;
        }

        public virtual FormaPagamentoFactory SetarMesPrimeiroVencimento(int mesaReferenciaPrimeiraParcela)
        {
            _mesPrimeiroVencimento = mesaReferenciaPrimeiraParcela;

            return this;
        }

        public virtual FormaPagamentoFactory SetarDiaPrimeiroVencimento(int diaVencimentoPrimeiraParcela)
        {
            _diaPrimeiroVencimento = diaVencimentoPrimeiraParcela;

            return this;
        }

        public virtual FormaPagamento Criar()
        {
            // The month flag takes priority: when it is true, _intervalo and _diasPrimeiraParcela
            // are ignored even if they were set.
            if (_isMesReferenciaPrimeiraParcela)
            {
                return new MesReferenciaPrimeiraParcela(_mesPrimeiroVencimento, _diaPrimeiroVencimento, _descricao, _quantidadeParcela, _diasIntervalo, _taxaJuro, Ativo, Versao, Id);
            }

            // A non-empty list, such as [30, 60, 90] with the flag false, selects the dynamic-days
            // variant, which also receives _diasPrimeiraParcela.
            if (_intervalo.Any())
            {
                return new DiasDinamicosReferenciaPrimeiraParcela(_descricao, _intervalo, _diasPrimeiraParcela, _quantidadeParcela, _diasIntervalo, _taxaJuro, Ativo, Versao, Id);
            }

            // This is the fallback when the flag is false and the list is empty; the first due
            // month and day are not used.
            return new DiasReferenciaPrimeiraParcela(
                descricao: _descricao,
                diasPrimeiraParcela: _diasPrimeiraParcela,
                quantidadeParcela: _quantidadeParcela,
                diasIntervalo: _diasIntervalo,
                taxaJuro: _taxaJuro,
                ativo: Ativo,
                versao: Versao,
                id: Id);
        }
    }
}
