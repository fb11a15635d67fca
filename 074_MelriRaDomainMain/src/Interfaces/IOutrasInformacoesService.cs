/*
 * Fetches the PessoaOutrasInformacoes of a person, given that person's reference as a string.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Domain.Main.Interfaces
{
    public interface IOutrasInformacoesService
    {
        PessoaOutrasInformacoes ObterOutrasInformacoes(string pessoaReferencia);
    }
}
