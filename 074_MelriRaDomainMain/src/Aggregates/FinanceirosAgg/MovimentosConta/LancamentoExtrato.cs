/*
 * Account movement from a statement that links a person by id and can load the person object,
 * either by lookup or directly. Both loaders return the same instance so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta {
    public class LancamentoExtrato : MovimentoConta, IMovimentoContaPessoaEspecie {
        public virtual ObjectId PessoaReferencia { get; set; }

        public virtual string Especie { get; set; }

        public virtual Pessoa Pessoa { get; set; }

        public virtual Boolean IsEstorno { get; set; }

        /// <summary>
        /// The first person whose Id equals PessoaReferencia wins. An empty list or no match leaves
        /// Pessoa null.
        /// </summary>
        public virtual MovimentoConta PreencherPessoa(IEnumerable<Pessoa> pessoas) {
            Pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(PessoaReferencia));
            return this;
        }

        public virtual MovimentoConta PreencherPessoa(Pessoa pessoa) {
            Pessoa = pessoa;
            return this;
        }

        public LancamentoExtrato()
        {
            Historico = string.Format("Número: {0} - Lançamento Extrato", Codigo);
        }
    }
}
