/*
 * Holds an animal name and an attendance text for a movement report, built from Criar() through
 * ComNomeAnimal and ComAtendimento. Each Com method sets its value on the current instance and
 * returns a new copy from Build. Both strings have no initializers, so they stay null until set.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes
{
    public class AnimalMovimentacaoReport
    {
        private AnimalMovimentacaoReport()
        {

        }

        private AnimalMovimentacaoReport(string nomeAnimal, string atendimento)
        {
            NomeAnimal = nomeAnimal;
            Atendimento = atendimento;
        }

        public string NomeAnimal { get; protected set; }

        public string Atendimento { get; protected set; }

        protected AnimalMovimentacaoReport Build()
            => new AnimalMovimentacaoReport(NomeAnimal, Atendimento);

        public static AnimalMovimentacaoReport Criar()
            => new AnimalMovimentacaoReport();

        public AnimalMovimentacaoReport ComNomeAnimal(string nome)
        {
            NomeAnimal = nome;
            return Build();
        }

        public AnimalMovimentacaoReport ComAtendimento(string atendimento)
        {
            Atendimento = atendimento;
            return Build();
        }
    }
}
