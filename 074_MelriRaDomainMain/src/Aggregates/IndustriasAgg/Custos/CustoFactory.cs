/*
 * CustoFactory is a fluent builder. Each Setar method stores one value and returns the same
 * instance, so calls can chain in any order before Criar. Criar passes these values, plus Ativo,
 * Versao and Id from the base factory, to the Custo constructor, which does all the validation.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos
{
    public class CustoFactory : FactoryEntityBase<CustoFactory>
    { 
        private string _descricao;
        private decimal _percentualLucro;
        private IEnumerable<ItemCusto> _incidencias;
        /// <summary>
        /// This is kept as text and only turned into an ObjectId inside Criar.
        /// </summary>
        private string _empresaReferencia;

        public virtual CustoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            
            return this;
        }

        public virtual CustoFactory SetarPercentualLucro(decimal percentualLucro)
        {
            _percentualLucro = percentualLucro;
            
            return this;
        }

        public virtual CustoFactory SetarIncidencias(IEnumerable<ItemCusto> incidencias)
        {
            _incidencias = incidencias;

            return this;
        }

        public virtual CustoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            this._empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual Custo Criar()
        {
            // An empty description or an item total over 100 is only rejected here, by the Custo
            // constructor, not by the setters.
            return new Custo(_descricao, _percentualLucro, _incidencias, _empresaReferencia.TryParseReferencia(), Ativo, Versao, Id);
        }
    }
}
