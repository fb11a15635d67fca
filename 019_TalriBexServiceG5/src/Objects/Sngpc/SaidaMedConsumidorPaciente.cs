/*
 * Patient part of a consumer outflow: a person id, an age read in UnidadeIdade units, and a Cid
 * code.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Sngpc
{
    public class SaidaMedConsumidorPaciente
    {
        public int Id { get; set; }

        public int PessoaId { get; set; }

        public UnidadeIdade UnidadeIdade { get; set; }

        public int Idade { get; set; }

        public string Cid { get; set; }
    }
}
