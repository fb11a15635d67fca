/*
 * Holds an animal's reference, name and attendance text for a mobile movement order, built by a
 * fluent chain that starts with Criar. Each Com method assigns its value on the current object and
 * then returns a fresh copy made by Build. Because of this, values set earlier in the chain carry
 * forward into every later copy.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class AnimalMovimentacaoMobile
    {
        public virtual string AnimalReferencia { get; protected set; }
        public virtual string AnimalNome { get; protected set; }
        public virtual string Atendimento { get; protected set; }

        private AnimalMovimentacaoMobile()
        {
        }

        private AnimalMovimentacaoMobile(string animalreferencia, string animalnome, string atendimento)
        {
            AnimalReferencia = animalreferencia;
            AnimalNome = animalnome;
            Atendimento = atendimento;
         }

        /// <summary>
        /// Copies all three current values into a new instance through the private constructor,
        /// which is how each Com method returns the updated state.
        /// </summary>
        protected virtual AnimalMovimentacaoMobile Build()
        {
            return new AnimalMovimentacaoMobile(AnimalReferencia, AnimalNome, Atendimento);
        }

        /// <summary>
        /// Starts a chain with all three properties null, since the parameterless constructor
        /// assigns nothing.
        /// </summary>
        public static AnimalMovimentacaoMobile Criar()
        {
            return new AnimalMovimentacaoMobile();
        }
        
        public virtual AnimalMovimentacaoMobile ComAnimalReferencia(string animalreferencia)
        {
            AnimalReferencia = animalreferencia;
            return Build();
        }
        
        public virtual AnimalMovimentacaoMobile ComAnimalNome(string animalnome)
        {
            AnimalNome = animalnome;
            return Build();
        }
        
        public virtual AnimalMovimentacaoMobile ComAtendimento(string atendimento)
        {
            Atendimento = atendimento;
            return Build();
        }
    }
}
