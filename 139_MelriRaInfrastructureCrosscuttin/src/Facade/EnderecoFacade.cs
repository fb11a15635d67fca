/*
 * Builds an address and refuses to wrap it unless the fields the constructor checks are filled.
 * The factory only collects values, so every check runs at Criar. The resulting facade is what
 * CedenteFacadeFactory opens with Obter<Endereco>.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Boleto;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Facade
{
    public class EnderecoFacade : IEnderecoFacade, IBoletoCoreFacade
    {
        private readonly Boleto.Endereco _endereco;

        /// <summary>
        /// The bank registers a slip only with the payer's street, city, state (two letters) and
        /// postal code (eight digits); an address without them is refused.
        /// </summary>
        public EnderecoFacade(Boleto.Endereco endereco)
        {
            // Null, empty and whitespace-only values all fail.
            if (string.IsNullOrWhiteSpace(endereco.Logradouro) || string.IsNullOrWhiteSpace(endereco.Cidade))
                throw new Exception("Endereço sem logradouro ou cidade.");
            // Null counts as empty and spaces are trimmed, so " SP " passes and "S" fails; only
            // the length is checked.
            if ((endereco.Uf ?? string.Empty).Trim().Length != 2)
                throw new Exception("Endereço sem UF.");
            // The digits are counted after the other characters are dropped, so "01310-100" gives
            // 8 digits and passes.
            if (endereco.Cep.ApenasNumeros().Length != 8)
                throw new Exception("CEP inválido: " + endereco.Cep);

            // Stored only after every check has passed, so an EnderecoFacade never holds an
            // address that failed them.
            _endereco = endereco;
        }

        /// <summary>
        /// Returns null for any T the address's type cannot be cast to.
        /// </summary>
        public T Obter<T>() where T : class
        {
            return _endereco as T;
        }
    }

    public class EnderecoFacadeFactory
    {
        /// <summary>
        /// Setters do no checking, so an incomplete address only fails when Criar calls the
        /// constructor.
        /// </summary>
        private readonly Boleto.Endereco _endereco = new Boleto.Endereco();

        public EnderecoFacadeFactory SetarLogradouro(string logradouro) { _endereco.Logradouro = logradouro; return this; }
        public EnderecoFacadeFactory SetarBairro(string bairro) { _endereco.Bairro = bairro; return this; }
        public EnderecoFacadeFactory SetarCidade(string cidade) { _endereco.Cidade = cidade; return this; }
        public EnderecoFacadeFactory SetarCep(string cep) { _endereco.Cep = cep; return this; }
        public EnderecoFacadeFactory SetarComplemento(string complemento) { _endereco.Complemento = complemento; return this; }
        public EnderecoFacadeFactory SetarNumero(string numero) { _endereco.Numero = numero; return this; }
        public EnderecoFacadeFactory SetarUf(string uf) { _endereco.Uf = uf; return this; }
        public EnderecoFacadeFactory SetarEmail(string email) { _endereco.Email = email; return this; }

        public EnderecoFacade Criar()
        {
            // Throws the constructor's exceptions, and the factory is left as it was so it can be
            // fixed and Criar called again.
            return new EnderecoFacade(_endereco);
        }
    }
}
