/*
 * Carries a person record: name, document, contact data, nested individual, company and address
 * parts, and role flags. Every nested object and string starts non-null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class PessoaMobileDto : EntityDto
    {
        public string Nome { get; set; } = string.Empty;
        public string CpfCnpj { get; set; } = string.Empty;
        public string Observacao { get; set; } = string.Empty;
        public int CodigoClassificacao { get; set; }
        public FisicaMobileDto Fisica { get; set; } = new FisicaMobileDto();
        public JuridicaMobileDto Juridica { get; set; } = new JuridicaMobileDto();
        public EnderecoMobileDto Endereco { get; set; } = new EnderecoMobileDto();

        public TelefoneDto Telefone { get; set; } = new TelefoneDto();
        public TelefoneDto Celular { get; set; } = new TelefoneDto();
        public string Email { get; set; } = string.Empty;
        public string Ie { get; set; } = string.Empty;
        /// <summary>
        /// Starts false; here it is only data, and any check against it is left to the code that
        /// reads it.
        /// </summary>
        public bool PermitirDocumentoDuplicado { get; set; } = false;
        /// <summary>
        /// Starts at 1 rather than 0.
        /// </summary>
        public int DiaAcerto { get; set; } = 1;
        public string NomeUsuario { get; set; } = string.Empty;

        /// <summary>
        /// IsFisica and IsJuridica are independent flags; nothing here keeps exactly one set or
        /// ties them to which of Fisica or Juridica is filled.
        /// </summary>
        public bool IsFisica { get; set; }
        public bool IsJuridica { get; set; }
        public bool IsEmitente { get; set; }
        public bool IsVendedor { get; set; }
        public bool IsPaf { get; set; }
    }
}
