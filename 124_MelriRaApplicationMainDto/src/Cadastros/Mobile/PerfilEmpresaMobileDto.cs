/*
 * Bundles a company, its profile and a system entry with flat copies of the company reference,
 * name, formatted CNPJ and an active flag.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class PerfilEmpresaMobileDto
    {
        /// <summary>
        /// Nested objects start as fresh instances, so reads don't meet null unless they are
        /// replaced.
        /// </summary>
        public PessoaMobileDto Empresa { get; set; } = new PessoaMobileDto();
        public PerfilMobileDto Perfil { get; set; } = new PerfilMobileDto();
        public SistemaMobileDto Sistema { get; set; } = new SistemaMobileDto();
        public string EmpresaReferencia { get; set; } = string.Empty;
        public int SistemaCodigo { get; set; }
        public string EmpresaNome { get; set; } = string.Empty;
        public string EmpresaCnpjFormatado { get; set; } = string.Empty;
        public bool Ativo { get; set; }
    }
}
