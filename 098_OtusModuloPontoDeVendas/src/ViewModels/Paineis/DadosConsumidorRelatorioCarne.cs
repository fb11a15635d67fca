/*
 * Holds the consumer's name, formatted CPF/CNPJ and address text for a payment-booklet report,
 * built by chaining from Criar. Each Com method writes its value onto the current instance and
 * then returns a new copy produced by Build. The new copy carries all fields set so far, so
 * chaining keeps working, but the earlier instance is changed too.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class DadosConsumidorRelatorioCarne
    {
        private DadosConsumidorRelatorioCarne() { }

        private DadosConsumidorRelatorioCarne(string nome, string cpfcnpjformatado, string enderecototext)
        {
           Nome = nome; 
           CpfCnpjFormatado = cpfcnpjformatado;
           EnderecoToText = enderecototext;
        }

        public string Nome { get; set; }

        public string CpfCnpjFormatado { get; set; }

        public string EnderecoToText { get; set; }

        /// <summary>
        /// Copies all three fields into a new instance, so values set before this call carry into
        /// the copy.
        /// </summary>
        protected DadosConsumidorRelatorioCarne Build()
        {
            return new DadosConsumidorRelatorioCarne(Nome, CpfCnpjFormatado, EnderecoToText);
        }

        public static DadosConsumidorRelatorioCarne Criar()
        {
            return new DadosConsumidorRelatorioCarne();
        }

        /// <summary>
        /// For example, Criar().ComNome("A").ComCpfCnpjFormatado("B") returns an object holding
        /// both values. The first intermediate object also ends up with Nome set.
        /// </summary>
        public DadosConsumidorRelatorioCarne ComNome(string nome)
        {
            Nome = nome;
            return Build();
        }

        public DadosConsumidorRelatorioCarne ComCpfCnpjFormatado(string cpfcnpjformatado)
        {
            CpfCnpjFormatado = cpfcnpjformatado;
            return Build();
        }

        public DadosConsumidorRelatorioCarne ComEnderecoToText(string enderecototext)
        {
            EnderecoToText = enderecototext;
            return Build();
        }
    }
}
