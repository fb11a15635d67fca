/*
 * Fluent builder that collects the values of a room grouping in private fields and passes them to
 * the full AgrupamentoQuarto constructor. Each Setar method stores one value and returns the same
 * factory, so calls chain in any order, with Criar at the end. Ativo, Versao and Id come from
 * FactoryEntityBase and are passed through unchanged. Fields that are never set keep their
 * defaults: false weekdays, a zero minimum stay and null text and sequences.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos
{
    using System.Collections.Generic;
    using MelriRa.Domain.Core;
    using MongoDB.Bson;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;

    public class AgrupamentoQuartoFactory : FactoryEntityBase<AgrupamentoQuartoFactory>
    {
        /// <summary>
        /// Stays the default ObjectId until SetarEmpresaReferencia runs, and in that case Criar
        /// fails the entity's company check.
        /// </summary>
        private ObjectId _empresaReferencia;
        private string _descricao;
        private bool _segunda;
        private bool _terca;
        private bool _quarta;
        private bool _quinta;
        private bool _sexta;
        private bool _sabado;
        private bool _domingo;
        private string _codigoQuartoPortalHunit;
        private int _estadiaMinima;
        private IEnumerable<int> _quartos;
        private IEnumerable<PeriodoPrecoQuarto> _periodoPrecoQuartos;
        /// <summary>
        /// Must be set before Criar, because the entity constructor projects these items to their
        /// Ids.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> _itens;

        public virtual AgrupamentoQuartoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // If parsing yields a default or empty id, the error shows up only when Criar builds
            // the entity, not here.
            _empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarQuartos(IEnumerable<int> quartos)
        {
            _quartos = quartos;
            return this;
        }

        /// <summary>
        /// The sequence is stored as given, and neither this method nor the constructor copies it,
        /// so later changes to a mutable collection show in the built entity.
        /// </summary>
        public virtual AgrupamentoQuartoFactory SetarPeriodoPrecos(IEnumerable<PeriodoPrecoQuarto> periodoPrecoQuartos)
        {
            _periodoPrecoQuartos = periodoPrecoQuartos;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarSegunda(bool segunda)
        {
            _segunda = segunda;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarTerca(bool terca)
        {
            _terca = terca;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarQuarta(bool quarta)
        {
            _quarta = quarta;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarQuinta(bool quinta)
        {
            _quinta = quinta;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarSexta(bool sexta)
        {
            _sexta = sexta;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarSabado(bool sabado)
        {
            _sabado = sabado;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarDomingo(bool domingo)
        {
            _domingo = domingo;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarCodigoQuartoPortalHunit(string codigoQuartoPortalHunit)
        {
            _codigoQuartoPortalHunit = codigoQuartoPortalHunit;
            return this;
        }

        public virtual AgrupamentoQuartoFactory SetarEstadiaMinima(int estadiaMinima)
        {
            _estadiaMinima = estadiaMinima;
            return this;
        }

        /// <summary>
        /// These items become both the entity's held objects and, through their Ids, its Itens.
        /// </summary>
        public virtual AgrupamentoQuartoFactory SetarProdutosServicoEmpresa(IEnumerable<ProdutoServicoEmpresa> itens)
        {
            _itens = itens;
            return this;
        }

        /// <summary>
        /// Builds a new entity from the current field values. Calling it again gives another entity
        /// with the same values and the same Id from the base.
        /// </summary>
        public virtual AgrupamentoQuarto Criar()
        {
            return new AgrupamentoQuarto(_empresaReferencia, _descricao, _quartos, _periodoPrecoQuartos, _segunda, _terca, _quarta, _quinta, _sexta, _sabado,
                _domingo, _codigoQuartoPortalHunit, _estadiaMinima, _itens, Ativo, Versao, Id);
        }
    }
}
