/*
 * Payment movement that links a person by id and an installment by id. It has the same chainable
 * person loaders as the statement entry.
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
    public class LancamentoPagamento : MovimentoConta, IMovimentoContaPessoaEspecie, IMovimentoContaParcelaReferencia {
        public virtual ObjectId PessoaReferencia { get; set; }

        public virtual string Especie { get; set; }

        public virtual Pessoa Pessoa { get; set; }

        /// <summary>
        /// Always false, so serializers that follow the ShouldSerialize naming convention, such as
        /// Json.NET, leave out Pessoa and write only PessoaReferencia.
        /// </summary>
        public virtual Boolean ShouldSerializePessoa() {
            return false;
        }

        public virtual Boolean IsEstorno { get; set; }

        [Index("ParcelaReferencia")]
        public virtual ObjectId ParcelaReferencia { get; set; }

        /// <summary>
        /// With duplicate ids the first match wins. No match sets Pessoa to null rather than
        /// keeping any earlier value.
        /// </summary>
        public virtual MovimentoConta PreencherPessoa(IEnumerable<Pessoa> pessoas) {
            Pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(PessoaReferencia));
            return this;
        }

        public virtual MovimentoConta PreencherPessoa(Pessoa pessoa) {
            Pessoa = pessoa;
            return this;
        }

        public LancamentoPagamento()
        {
            Historico = string.Format("Número: {0} - Lançamento Pagamento", Codigo);
        }
    }
}
