/*
 * Models a receipt entry that holds a person reference and a parcel reference. The loaded Pessoa
 * object is filled in afterwards from either a list or a single person.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public class LancamentoRecebimento : MovimentoConta, IMovimentoContaPessoaEspecie, IMovimentoContaParcelaReferencia
    {

        #region Navegação
        public virtual ObjectId PessoaReferencia { get; set; }
        public virtual string Especie { get; set; }
        public virtual Pessoa Pessoa { get; set; }

        /// <summary>
        /// Follows the ShouldSerialize naming convention, so serializers that honour it always
        /// leave the loaded Pessoa out and keep only PessoaReferencia.
        /// </summary>
        public virtual bool ShouldSerializePessoa()
        {
            return false;
        }

        public virtual bool IsEstorno { get; set; }
        #endregion

        [IndexAttribute("ParcelaReferencia")]
        public virtual ObjectId ParcelaReferencia { get; set; }

        public virtual MovimentoConta PreencherPessoa(IEnumerable<Pessoa> pessoas)
        {
            // Takes the first person whose Id equals PessoaReferencia. If none match, Pessoa
            // becomes null and any earlier value is overwritten.
            Pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(this.PessoaReferencia));
            return this;
        }

        public virtual MovimentoConta PreencherPessoa(Pessoa pessoa)
        {
            // Assigns the given person without checking it against PessoaReferencia, and returns
            // this for chaining.
            this.Pessoa = pessoa;
            return this;
        }
    }
}
