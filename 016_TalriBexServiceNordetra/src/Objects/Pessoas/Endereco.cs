/*
 * Fills one postal address from a client, a client's extra address, a supplier or an employee. The
 * main-address setters return early once EnderecoValido holds, so calling them in sequence keeps
 * the first complete address. The delivery and billing setters overwrite whatever is there but
 * skip a null record. Every setter replaces a blank or one-character CEP with 99999999 and an
 * empty house number with "s/n".
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Endereco
    {
        public string Cep { get; private set; }
        public string Logradouro { get; private set; }
        public string Numero { get; private set; }
        public string Complemento { get; private set; }
        public string Bairro { get; private set; }
        public int MunicipioCodigoIbge { get; private set; }
        public int PaisCodigoBacen { get; private set; }

        /// <summary>
        /// Complemento and PaisCodigoBacen are not checked. A zero municipality code makes the
        /// address incomplete even when every text field is filled.
        /// </summary>
        private bool EnderecoValido => Cep.IsNotNullOrEmpty() &&
                                       Logradouro.IsNotNullOrEmpty() &&
                                       Numero.IsNotNullOrEmpty() &&
                                       Bairro.IsNotNullOrEmpty() &&
                                       MunicipioCodigoIbge > 0;

        public void SetarEnderecoPrincipalCliente(Tb_Cliente cliente)
        {
            if (EnderecoValido)
                return;

            // A CEP is kept only if the whitespace-stripped value has at least two characters; a
            // one-character value such as "5" becomes "99999999".
            Cep = cliente.End_Cep.RemoverEspacosEmBranco().IsNotNullOrEmpty()
                  && cliente.End_Cep.RemoverEspacosEmBranco().Length > 1 
                  ? cliente.End_Cep.RemoverEspacosEmBranco() 
                  : "99999999";
            Logradouro = cliente.End_Lograd;
            Numero = cliente.End_Numero.IsNotNullOrEmpty() 
                     ? cliente.End_Numero 
                     : "s/n";
            Bairro = cliente.End_Bairro;
            Complemento = cliente.End_Comple;
            // A client without a linked city gets code 0, which leaves EnderecoValido false so a
            // later main-address call can replace the address.
            MunicipioCodigoIbge = cliente.CidadeSis?.Id_Cidade.ToInt() ?? 0;
            PaisCodigoBacen = cliente.Id_Pais.ToInt();
        }

        /// <summary>
        /// Takes the extra address record directly and overwrites the current address even if it is
        /// already complete.
        /// </summary>
        public void SetarEnderecoEntregaCliente(Tb_Cli_End_Cmpl enderecoEntrega)
        {
            if (enderecoEntrega.IsNull())
                return;

            Cep = enderecoEntrega.End_Cep.RemoverEspacosEmBranco().IsNotNullOrEmpty() && enderecoEntrega.End_Cep.RemoverEspacosEmBranco().Length > 1
                ? enderecoEntrega.End_Cep.RemoverEspacosEmBranco()
                : "99999999";
            Logradouro = enderecoEntrega.End_Lograd;
            Numero = enderecoEntrega.End_Numero.IsNotNullOrEmpty()
                     ? enderecoEntrega.End_Numero
                     : "s/n";
            Bairro = enderecoEntrega.End_Bairro;
            Complemento = enderecoEntrega.End_Comple;
            MunicipioCodigoIbge = enderecoEntrega.CidadeSis?.Id_Cidade.ToInt() ?? 0;
            // The country code is a fixed constant here rather than read from the record.
            PaisCodigoBacen = 1058;
        }

        /// <summary>
        /// Same steps as the delivery address, applied to the billing record.
        /// </summary>
        public void SetarEnderecoCobrancaCliente(Tb_Cli_End_Cmpl enderecoCobranca)
        {
            if (enderecoCobranca.IsNull())
                return;

            Cep = enderecoCobranca.End_Cep.RemoverEspacosEmBranco().IsNotNullOrEmpty() && enderecoCobranca.End_Cep.RemoverEspacosEmBranco().Length > 1
                ? enderecoCobranca.End_Cep.RemoverEspacosEmBranco()
                : "99999999";
            Logradouro = enderecoCobranca.End_Lograd;
            Numero = enderecoCobranca.End_Numero.IsNotNullOrEmpty()
                     ? enderecoCobranca.End_Numero
                     : "s/n";
            Bairro = enderecoCobranca.End_Bairro;
            Complemento = enderecoCobranca.End_Comple;
            MunicipioCodigoIbge = enderecoCobranca.CidadeSis?.Id_Cidade.ToInt() ?? 0;
            PaisCodigoBacen = 1058;
        }

        public void SetarEnderecoPrincipalFornecedor(Tb_Fornecedor fornecedor)
        {
            if (EnderecoValido)
                return;

            Cep = fornecedor.End_Cep.RemoverEspacosEmBranco().IsNotNullOrEmpty() && fornecedor.End_Cep.RemoverEspacosEmBranco().Length > 1
                ? fornecedor.End_Cep.RemoverEspacosEmBranco()
                : "99999999";
            Logradouro = fornecedor.End_Lograd;
            Numero = fornecedor.End_Numero.IsNotNullOrEmpty()
                     ? fornecedor.End_Numero
                     : "s/n";
            Bairro = fornecedor.End_Bairro;
            Complemento = fornecedor.End_Comple;
            // The city id is read straight from the supplier rather than through a linked city, so
            // no null fallback to 0 applies.
            MunicipioCodigoIbge = fornecedor.Id_Cidade.ToInt();
            PaisCodigoBacen = fornecedor.Id_Pais.ToInt();
        }

        public void SetarEnderecoPrincipalFuncionario(Tb_Funcionario funcionario)
        {
            if (EnderecoValido)
                return;

            Cep = funcionario.End_Cep.RemoverEspacosEmBranco().IsNotNullOrEmpty() && funcionario.End_Cep.RemoverEspacosEmBranco().Length > 1
                ? funcionario.End_Cep.RemoverEspacosEmBranco()
                : "99999999";
            Logradouro = funcionario.End_Lograd;
            Numero = funcionario.End_Numero.IsNotNullOrEmpty()
                     ? funcionario.End_Numero
                     : "s/n";
            Bairro = funcionario.End_Bairro;
            Complemento = funcionario.End_Comple;
            MunicipioCodigoIbge = funcionario.CidadeSis?.Id_Cidade.ToInt() ?? 0;
            // As with the client's extra addresses, the country code is fixed rather than taken
            // from the employee.
            PaisCodigoBacen = 1058;
        }
    }
}
