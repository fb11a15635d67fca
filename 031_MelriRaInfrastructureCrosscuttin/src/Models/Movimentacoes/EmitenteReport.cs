/*
 * Describes the issuer printed on a movement report: Nome, NomeFantasia, CPF/CNPJ text, main
 * phone, main address and an image held as bytes. Criar() yields empty strings, a zero-length byte
 * array and an empty EnderecoReport, so a report can read any field without null checks. Each Com
 * method assigns one value on the current instance and returns a copy from Build. The copy shares
 * the same byte array and EnderecoReport objects rather than clones, so a later Com call on that
 * address is seen through both issuers.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes
{
    public class EmitenteReport
    {
        /// <summary>
        /// Starts as a zero-length array rather than null, and ComImagem stores the caller's array
        /// as given.
        /// </summary>
        public byte[] Imagem { get; protected set; } = new byte[0];

        public string Nome { get; protected set; } = string.Empty;

        public string NomeFantasia { get; protected set; } = string.Empty;

        public string CpfCnpj { get; protected set; } = string.Empty;

        public string TelefonePrincipalNumero { get; protected set; } = string.Empty;

        public EnderecoReport EnderecoPrincipal { get; protected set; } = EnderecoReport.Criar();

        private EmitenteReport()
        {

        }

        private EmitenteReport(string nome, string nomefantasia, string cpfcnpj, string telefoneprincipalnumero, EnderecoReport enderecoprincipal, byte[] imagem)
        {
            Nome = nome;
            NomeFantasia = nomefantasia;
            CpfCnpj = cpfcnpj;
            TelefonePrincipalNumero = telefoneprincipalnumero;
            EnderecoPrincipal = enderecoprincipal;
            Imagem = imagem;
        }

        protected EmitenteReport Build()
            => new EmitenteReport(Nome, NomeFantasia, CpfCnpj, TelefonePrincipalNumero, EnderecoPrincipal, Imagem);

        public static EmitenteReport Criar()
            => new EmitenteReport();

        public EmitenteReport ComNome(string nome)
        {
            Nome = nome;
            return Build();
        }
        public EmitenteReport ComNomeFantasia(string nomefantasia)
        {
            NomeFantasia = nomefantasia;
            return Build();
        }

        public EmitenteReport ComCpfCnpj(string cpfcnpj)
        {
            CpfCnpj = cpfcnpj;
            return Build();
        }

        public EmitenteReport ComTelefonePrincipalNumero(string telefoneprincipalnumero)
        {
            TelefonePrincipalNumero = telefoneprincipalnumero;
            return Build();
        }

        public EmitenteReport ComEnderecoPrincipal(EnderecoReport enderecoprincipal)
        {
            EnderecoPrincipal = enderecoprincipal;
            return Build();
        }

        public EmitenteReport ComImagem(byte[] imagem)
        {
            Imagem = imagem;
            return Build();
        }
    }
}
