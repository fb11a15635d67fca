/*
 * Wraps an individual taxpayer number with special characters stripped and converts implicitly
 * from a string. On validation it blanks an invalid number and, if the document is mandatory,
 * withdraws the roles that depend on it.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class Cpf : Documento
    {
        public Cpf(string numero)
            : base(numero.RetirarCaracterEspecial())
        {
        }

        public static implicit operator Cpf(string cpf)
        {
            return new Cpf(cpf);
        }

        public override void ValidarDocumento(bool documentoObrigatorio, ref TipoPessoaConversao tipo, ref TipoClassificacao classificacao, 
                                    ref TipoCadastroPessoaConversao tipoCadastro)
        {
            var valido = Numero.ValidarCpf();
            if (valido) return;         

            // The number is cleared even when the document is optional, so any invalid input
            // leaves Numero as an empty string afterwards.
            Numero = string.Empty;          

            if (documentoObrigatorio == false)
                return;

            tipoCadastro.SetarCliente(false);
            tipoCadastro.SetarFornecedor(false);
            tipoCadastro.SetarTransportadora(false);
            tipoCadastro.SetarMedico(false);
            tipoCadastro.SetarFamaceutico(false);
            tipoCadastro.SetarContabilista(false);
        }
    }

    public class CpfNull : Cpf
    {
        public CpfNull() 
            : base(string.Empty)
        {
        }
    }
}
