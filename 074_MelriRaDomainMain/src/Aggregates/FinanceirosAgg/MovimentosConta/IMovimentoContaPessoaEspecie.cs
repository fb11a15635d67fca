/*
 * Person and species data for an account movement, all settable, with an estorno flag.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public interface IMovimentoContaPessoaEspecie
    {
        ObjectId PessoaReferencia { get; set; }

        string Especie { get; set;}

        Pessoa Pessoa { get; set; }

        /// <summary>
        /// Both overloads return a MovimentoConta, one taking a collection of Pessoa and the other
        /// a single Pessoa, so the calls can be chained.
        /// </summary>
        MovimentoConta PreencherPessoa(IEnumerable<Pessoa> pessoas);
        MovimentoConta PreencherPessoa(Pessoa pessoa);
        bool IsEstorno { get; set; }
    }
}
