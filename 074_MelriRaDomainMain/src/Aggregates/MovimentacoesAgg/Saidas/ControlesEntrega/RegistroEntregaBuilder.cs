/*
 * Gathers the RegistroEntrega constructor arguments through chained setters that do no checking.
 * Criar hands them over, so all validation happens in that constructor. Unset fields stay at
 * DateTime.MinValue or null, and the constructor rejects both.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega
{
    public class RegistroEntregaBuilder
    {
        private DateTime _data;
        private string _responsavel;
        private IEnumerable<ControleEntregaItem> _itens;
        private string _nomeUsuario;

        public virtual RegistroEntregaBuilder SetarData(DateTime data)
        {
            _data = data;
            return this;
        }
        
        public virtual RegistroEntregaBuilder SetarResponsavel(string responsavel)
        {
            _responsavel = responsavel;
            return this;
        }

        public virtual RegistroEntregaBuilder SetarItens(IEnumerable<ControleEntregaItem> itens)
        {
            _itens = itens;
            return this;
        }

        public virtual RegistroEntregaBuilder SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// If the constructor's assertions fail, the builder's fields are untouched, so callers can
        /// correct a value and call Criar again.
        /// </summary>
        public virtual RegistroEntrega Criar()
        {
            return new RegistroEntrega(_data, _responsavel, _itens, _nomeUsuario);
        }
    }
}
