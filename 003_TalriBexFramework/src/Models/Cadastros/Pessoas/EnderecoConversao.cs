/*
 * Keeps four addresses of a person being converted: main, billing, delivery and quote. Each starts
 * as an EnderecoNull placeholder until its Setar method builds a real Endereco. ValidarEnderecos
 * checks them in a fixed order and passes the registration roles by reference to each address's
 * ValidarEndereco. Any address that fails is replaced with a fresh EnderecoNull, so it is dropped
 * rather than kept. The main address is checked even if it was never set, while the other three
 * are checked only once set.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class EnderecoConversao
    {
        /// <summary>
        /// Read only by VerificaEnderecoPrincipalObrigatorio; the validation methods use their ref
        /// argument instead.
        /// </summary>
        private readonly TipoCadastroPessoaConversao _tipoCadastro;

        public Endereco EnderecoPrincipal { get; private set; } = new EnderecoNull();
        public Endereco EnderecoCobranca { get; private set; } = new EnderecoNull();
        public Endereco EnderecoEntrega { get; private set; } = new EnderecoNull();
        public Endereco EnderecoOrcamento { get; private set; } = new EnderecoNull();

        public EnderecoConversao(TipoCadastroPessoaConversao tipoCadastroPessoa)
        {
            _tipoCadastro = tipoCadastroPessoa;
        }

        /// <summary>
        /// The order matters through the shared ref value: whatever ValidarEndereco changes in
        /// tipoCadastro is seen by the next address checked.
        /// </summary>
        public void ValidarEnderecos(ref TipoCadastroPessoaConversao tipoCadastro)
        {
            ValidarEnderecoPrincipal(ref tipoCadastro);
            ValidarEnderecoCobranca(ref tipoCadastro);
            ValidarEnderecoEntrega(ref tipoCadastro);
            ValidarEnderecoOrcamento(ref tipoCadastro);
        }

        /// <summary>
        /// There is no placeholder check here, so an unset main address still goes through
        /// EnderecoNull's ValidarEndereco. The second argument is true here, while the other three
        /// addresses pass false.
        /// </summary>
        private void ValidarEnderecoPrincipal(ref TipoCadastroPessoaConversao tipoCadastro)
        {
            if (!EnderecoPrincipal.ValidarEndereco(ref tipoCadastro, true))
            {
                // A new placeholder replaces the failed address, so later reads of
                // EnderecoPrincipal see no address data from the rejected one.
                EnderecoPrincipal = new EnderecoNull();
            }
        }

        private void ValidarEnderecoCobranca(ref TipoCadastroPessoaConversao tipoCadastro)
        {
            // An address that was never set, or was already reset, is skipped, so an absent
            // billing address is not treated as a failure.
            if (EnderecoCobranca.Is<EnderecoNull>())
            {
                return;
            }

            if (!EnderecoCobranca.ValidarEndereco(ref tipoCadastro, false))
            {
                EnderecoCobranca = new EnderecoNull();
            }
        }

        private void ValidarEnderecoEntrega(ref TipoCadastroPessoaConversao tipoCadastro)
        {
            // Same skip-then-validate pattern as billing: an unset delivery address is ignored,
            // and a failed one is reset to the placeholder.
            if (EnderecoEntrega.Is<EnderecoNull>())
            {
                return;
            }

            if (!EnderecoEntrega.ValidarEndereco(ref tipoCadastro, false))
            {
                EnderecoEntrega = new EnderecoNull();
            }
        }

        private void ValidarEnderecoOrcamento(ref TipoCadastroPessoaConversao tipoCadastro)
        {
            // Same pattern for the quote address, checked last, so it sees any change the earlier
            // checks made to tipoCadastro.
            if (EnderecoOrcamento.Is<EnderecoNull>())
            {
                return;
            }

            if (!EnderecoOrcamento.ValidarEndereco(ref tipoCadastro, false))
            {
                EnderecoOrcamento = new EnderecoNull();
            }
        }

        /// <summary>
        /// Five roles make the main address mandatory, and Medico, Vendedor, Tecnico or the other
        /// roles alone do not. Example: a person registered only as Transportadora gives true,
        /// while one registered only as Medico gives false.
        /// </summary>
        public bool VerificaEnderecoPrincipalObrigatorio => _tipoCadastro.Cliente ||
                                                            _tipoCadastro.Fornecedor ||
                                                            _tipoCadastro.Transportadora ||
                                                            _tipoCadastro.Contabilista ||
                                                            _tipoCadastro.Farmaceutico;

        /// <summary>
        /// Each call replaces any earlier main address. The exterior flag, postal code, CEP, street
        /// fields, IBGE municipality code and BACEN country code go to Endereco in the order
        /// received.
        /// </summary>
        public void SetarEnderecoPrincipal(bool exteriorEnderecoPrincipal,
                                            string codigoPostalPrincipal,
                                            string cepEnderecoPrincipal,
                                            string logradouroEnderecoPrincipal,
                                            string numeroEnderecoPrincipal,
                                            string complementoEnderecoPrincipal,
                                            string bairroEnderecoPrincipal,
                                            int municipioCodigoIbgeEnderecoPrincipal,
                                            int paisCodBacenEnderecoPrincipal)
        {
            EnderecoPrincipal = new Endereco(exteriorEnderecoPrincipal,
                                            codigoPostalPrincipal,
                                            cepEnderecoPrincipal,
                                            logradouroEnderecoPrincipal,
                                            numeroEnderecoPrincipal,
                                            complementoEnderecoPrincipal,
                                            bairroEnderecoPrincipal,
                                            municipioCodigoIbgeEnderecoPrincipal,
                                            paisCodBacenEnderecoPrincipal);
        }

        /// <summary>
        /// Setting the billing address turns it from EnderecoNull into a real Endereco, so
        /// ValidarEnderecos will validate it instead of skipping it.
        /// </summary>
        public void SetarEnderecoCobranca(bool exteriorEnderecoCobranca,
                                        string codigoPostalCobranca,
                                        string cepEnderecoCobranca,
                                        string logradouroEnderecoCobranca,
                                        string numeroEnderecoCobranca,
                                        string complementoEnderecoCobranca,
                                        string bairroEnderecoCobranca,
                                        int municipioCodigoIbgeEnderecoCobranca,
                                        int paisCodBacenEnderecoCobranca)
        {
            EnderecoCobranca = new Endereco(exteriorEnderecoCobranca,
                                            codigoPostalCobranca,
                                            cepEnderecoCobranca,
                                            logradouroEnderecoCobranca,
                                            numeroEnderecoCobranca,
                                            complementoEnderecoCobranca,
                                            bairroEnderecoCobranca,
                                            municipioCodigoIbgeEnderecoCobranca,
                                            paisCodBacenEnderecoCobranca);
        }

        /// <summary>
        /// Same effect for delivery: once set, the address is no longer skipped during validation,
        /// and a failure there resets it.
        /// </summary>
        public void SetarEnderecoEntrega(bool exteriorEnderecoEntrega,
                                        string codigoPostalEntrega,
                                        string cepEnderecoEntrega,
                                        string logradouroEnderecoEntrega,
                                        string numeroEnderecoEntrega,
                                        string complementoEnderecoEntrega,
                                        string bairroEnderecoEntrega,
                                        int municipioCodigoIbgeEnderecoEntrega,
                                        int paisCodBacenEnderecoEntrega)
        {
            EnderecoEntrega = new Endereco(exteriorEnderecoEntrega,
                                            codigoPostalEntrega,
                                            cepEnderecoEntrega,
                                            logradouroEnderecoEntrega,
                                            numeroEnderecoEntrega,
                                            complementoEnderecoEntrega,
                                            bairroEnderecoEntrega,
                                            municipioCodigoIbgeEnderecoEntrega,
                                            paisCodBacenEnderecoEntrega);
        }

        /// <summary>
        /// Calling this again overwrites the previous quote address, and a failed validation later
        /// resets it to EnderecoNull.
        /// </summary>
        public void SetarEnderecoOrcamento(bool exteriorEnderecoOrcamento,
                                            string codigoPostalOrcamento,
                                            string cepEnderecoOrcamento,
                                            string logradouroEnderecoOrcamento,
                                            string numeroEnderecoOrcamento,
                                            string complementoEnderecoOrcamento,
                                            string bairroEnderecoOrcamento,
                                            int municipioCodigoIbgeEnderecoOrcamento,
                                            int paisCodBacenEnderecoOrcamento)
        {
            EnderecoOrcamento = new Endereco(exteriorEnderecoOrcamento,
                                            codigoPostalOrcamento,
                                            cepEnderecoOrcamento,
                                            logradouroEnderecoOrcamento,
                                            numeroEnderecoOrcamento,
                                            complementoEnderecoOrcamento,
                                            bairroEnderecoOrcamento,
                                            municipioCodigoIbgeEnderecoOrcamento,
                                            paisCodBacenEnderecoOrcamento);
        }
    }
}
