/*
 * Records one delivery event with its date, responsible person, items and user name. The
 * constructor runs every AssertionConcern check before assigning anything. Properties have
 * protected setters, so the values are fixed after construction except through subclasses.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega
{
    public class RegistroEntrega
    {
        public RegistroEntrega(DateTime data, string responsavel, IEnumerable<ControleEntregaItem> itens, string nomeUsuario)
        {
            // DateTime.MinValue is the value of an unset DateTime, for example from
            // RegistroEntregaBuilder when SetarData was never called.
            AssertionConcern.AssertArgumentFalse(data == DateTime.MinValue, string.Format(Messages.exception_Invalido, "Data", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(responsavel, string.Format(Messages.exception_NaoPodeSerNulo, "Responsavel", GetType().Name));
            // A separate null check comes first so null gets its own message; a whitespace-only
            // name still passes.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(responsavel), string.Format(Messages.exception_Invalido, "Responsavel", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(itens, string.Format(Messages.exception_NaoPodeSerNulo, "Itens", GetType().Name));
            // Must follow the null check, because Any on null would fail with a library exception
            // instead of the domain message. An empty list fails. Items with quantities (0,0) and
            // (0,2) pass because one item has a positive returned quantity.
            AssertionConcern.AssertArgumentTrue(itens.Any(x => x.QuantidadeEntregue > 0 || x.QuantidadeDevolvida > 0), "É necessário informar 'Quantidade entregue' ou 'Quantidade devolvida'.");
            // Only null is rejected; an empty user name passes.
            AssertionConcern.AssertArgumentNotNull(nomeUsuario, string.Format(Messages.exception_NaoPodeSerNulo, "Usuário", GetType().Name));
            
            Data = data;
            Responsavel = responsavel;
            // Stores the reference passed in, so a deferred sequence is enumerated again on every
            // read of Itens.
            Itens = itens;
            NomeUsuario = nomeUsuario;
        }

        /// <summary>
        /// Bypasses all of the checks above.
        /// </summary>
        public RegistroEntrega()
        {
        }
        
        public virtual DateTime Data { get; protected set; }
        public virtual string Responsavel { get; protected set; }
        public virtual IEnumerable<ControleEntregaItem> Itens { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
    }
}
