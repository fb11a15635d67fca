/*
 * Gathers a user name, a timestamp and the returned items through chained setters, then builds a
 * HistoricoDavDevolvido from them. Setters may be called in any order and repeated, and the last
 * value wins.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    public class HistoricoDavDevolvidoFactory: FactoryEntityBase<HistoricoDavDevolvidoFactory>
    {
        private string _nomeUsuario;
        private DateTime _dataHora;
        private IEnumerable<ItemDevolvidoDav> _itensDevolvidos;

        public virtual HistoricoDavDevolvidoFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        public virtual HistoricoDavDevolvidoFactory SetarDataHora(DateTime data)
        {
            _dataHora = data;
            return this;
        }
        
        public virtual HistoricoDavDevolvidoFactory SetarItensDevolvidos(IEnumerable<ItemDevolvidoDav> itens)
        {
            _itensDevolvidos = itens;
            return this;
        }

        public virtual HistoricoDavDevolvido Criar()
        {
            // Each call passes a new empty string list; unset fields go through as null or
            // DateTime.MinValue, and the items sequence is handed on as given, not copied here.
            return new HistoricoDavDevolvido(_nomeUsuario, _dataHora, new List<string>(), _itensDevolvidos);
        }
    }
}
