/*
 * Holds one party of a bank slip as an immutable IPessoaBoletoProxy; the constructor stores
 * document, name, address and NaoProtestar as given, without checks.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Boletos
{
    public class PessoaBoletoProxy : IPessoaBoletoProxy
    {
        public PessoaBoletoProxy(string documento, string nome, IEnderecoBoletoProxy enderecoBoleto, bool naoProtestar)
        {
            Documento = documento;
            Nome = nome;
            EnderecoBoleto = enderecoBoleto;
            NaoProtestar = naoProtestar;
        }

        public string Documento { get; }
        public string Nome { get; }
        public IEnderecoBoletoProxy EnderecoBoleto { get; }
        public bool NaoProtestar { get; }
    }
}
