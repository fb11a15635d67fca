/*
 * Builds a lot stock item fluently: each setter stores one value on the factory and returns the
 * same instance for chaining, and Criar then picks one of three concrete lot types. Criar uses the
 * fields set here together with the inherited Seriais, UsaSerial, Quantidade and Id, so all
 * setters must run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public class ItemEstoqueLoteFactory : ItemEstoqueBaseFactory<ItemEstoqueLoteFactory>
    {
        /// <summary>
        /// Dates left unset stay at default(DateTime) when Criar passes them on.
        /// </summary>
        private DateTime _dataFabricacao;
        private DateTime _dataValidade;
        private string _numero;
        private readonly List<IItemEstoqueGrade> _grades = new List<IItemEstoqueGrade>();
        private readonly List<HistoricoLote> _motivosBloqueioDesbloqueio = new List<HistoricoLote>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemEstoqueLoteFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemEstoqueLoteFactory SetarDataFabricacao(DateTime dataFabricacao)
        {
            _dataFabricacao = dataFabricacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemEstoqueLoteFactory SetarDataValidade(DateTime dataValidade)
        {
            _dataValidade = dataValidade;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemEstoqueLoteFactory AdicionarGrade(params IItemEstoqueGrade[] grades)
        {
            // Adds accumulate across calls, and duplicates are kept; an empty array leaves the
            // list unchanged.
            List<IItemEstoqueGrade> gradesDeserializadas = grades.ToListEmptyWhenNull();
            if (!gradesDeserializadas.Any())
            {
                return this;
            }
            _grades.AddRange(gradesDeserializadas);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemEstoqueLoteFactory AdicionarMotivosBloqueioDesbloqueio(IEnumerable<HistoricoLote> motivosBloqueioDesbloqueio)
        {
            // Like the grade adds, repeated calls append to the same history list that every kind
            // of lot receives.
            var motivosDeserializados = motivosBloqueioDesbloqueio.ToListEmptyWhenNull();
            if (!motivosDeserializados.Any())
            {
                return this;
            }
            _motivosBloqueioDesbloqueio.AddRange(motivosDeserializados);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IItemEstoqueLote Criar()
        {
            // Serials are checked first, so they win over grades: with UsaSerial true and grades
            // added, a serial lot is built and the grades are ignored.
            if (Seriais.Any() || UsaSerial)
            {
                return new ItemEstoqueLoteSerial(_numero, _dataFabricacao, _dataValidade, Seriais, _motivosBloqueioDesbloqueio, Id);
            }
            // Grade lots carry no Quantidade; only the plain lot below receives it.
            if (_grades.Any())
            {
                return new ItemEstoqueLoteGrade(_numero, _dataFabricacao, _dataValidade, _grades, _motivosBloqueioDesbloqueio, Id);
            }
            return new ItemEstoqueLote(_numero, _dataFabricacao, _dataValidade, Quantidade, _motivosBloqueioDesbloqueio, Id);
        }
    }
}
