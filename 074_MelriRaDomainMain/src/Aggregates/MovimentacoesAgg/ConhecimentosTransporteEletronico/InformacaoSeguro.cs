/*
 * Builds an insurance record of responsible party, policy and insurer name fluently: Criar starts
 * empty, and each Com method sets one value on the receiver, then returns a new copy from Build.
 * Both objects carry the value, so chains accumulate. Only the insurer name is checked.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class InformacaoSeguro
    {
        public virtual ResponsavelSeguroCTe Responsavel { get; protected set; }
        public virtual string Apolice { get; protected set; }
        public virtual string NomeSeguradora { get; protected set; }

        private InformacaoSeguro()
        {

        }

        private InformacaoSeguro(ResponsavelSeguroCTe responsavel, string apolice, string nomeseguradora)
        {
            this.Responsavel = responsavel;
            this.Apolice = apolice;
            this.NomeSeguradora = nomeseguradora;
        }

        /// <summary>
        /// Protected and virtual, so a subclass can return its own copy; the private constructor
        /// copies all three current values.
        /// </summary>
        protected virtual InformacaoSeguro Build()
        {
            return new InformacaoSeguro(this.Responsavel, this.Apolice, this.NomeSeguradora);
        }

        public static InformacaoSeguro Criar()
        {
            return new InformacaoSeguro();
        }

        public virtual InformacaoSeguro ComResponsavel(ResponsavelSeguroCTe responsavel)
        {
            this.Responsavel = responsavel;
            return this.Build();
        }

        public virtual InformacaoSeguro ComApolice(string apolice)
        {
            this.Apolice = apolice;
            return this.Build();
        }

        public virtual InformacaoSeguro ComNomeSeguradora(string nomeseguradora)
        {
            // Null or empty names fail through AssertionConcern with the invalid-value message
            // naming Seguradora and this runtime type.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(nomeseguradora),
                    string.Format(Messages.exception_Invalido, "Seguradora", this.GetType().Name));
            this.NomeSeguradora = nomeseguradora;
            return this.Build();
        }
    }
}
