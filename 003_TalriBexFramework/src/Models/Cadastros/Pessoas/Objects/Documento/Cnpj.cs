/*
 * Company taxpayer-number document that strips special characters and converts implicitly from a
 * string. An invalid number is blanked, and when the document is mandatory the record is also
 * demoted from legal to natural person.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class Cnpj : Documento
    {
        public Cnpj(string numero)
            : base(numero.RetirarCaracterEspecial())
        {
        }

        public static implicit operator Cnpj(string documento)
        {
            return new Cnpj(documento);
        }

        public override void ValidarDocumento(bool documentoObrigatorio, ref TipoPessoaConversao tipo, ref TipoClassificacao classificacao,
                                                ref TipoCadastroPessoaConversao tipoCadastro)
        {
            var valido = Numero.ValidarCnpj();
            if (valido) return;

            Numero = string.Empty;

            if (documentoObrigatorio == false)
                return;

            // Demotion sets Juridica false, switches the registration type to Fisica, clears five
            // company-facing roles and forces the NaoContribuinte classification. This is why
            // classificacao is passed by ref.
            tipo.SetarJuridica(false);
            tipoCadastro.SetarTipoPessoa(TipoPessoa.Fisica);
            tipoCadastro.SetarCliente(false);
            tipoCadastro.SetarFornecedor(false);
            tipoCadastro.SetarTransportadora(false);
            tipoCadastro.SetarAdministradoraDeCartao(false);
            tipoCadastro.SetarConvenio(false);
            classificacao = TipoClassificacao.NaoContribuinte;
        }
    }

    public class CnpjNull : Cnpj
    {
        public CnpjNull() 
            : base(string.Empty)
        {

        }
    }
}
