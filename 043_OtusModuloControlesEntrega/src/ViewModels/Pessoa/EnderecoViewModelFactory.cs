/*
 * Picks the concrete address view model for an EnderecoDto from two fluently set flags and the
 * DTO's IsExterior.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public class EnderecoViewModelFactory
    {
        #region Fields

        /// <summary>
        /// Both flags default to false, which selects the billing variants.
        /// </summary>
        private bool _principal;
        private bool _entrega;

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Returns the same factory so calls can chain, as in SetarPrincipal(true).Criar(dto).
        /// </summary>
        public EnderecoViewModelFactory SetarPrincipal(bool principal)
        {
            _principal = principal;
            return this;
        }

        public EnderecoViewModelFactory SetarEntrega(bool entrega)
        {
            _entrega = entrega;
            return this;
        }

        public EnderecoViewModel Criar(EnderecoDto dto)
        {
            //Métodos principais
            if (_principal)
            {
                // Principal is checked first, so it wins when both flags are set. In each branch
                // IsExterior picks the foreign variant over the national one.
                return dto.IsExterior ? (EnderecoViewModel)new EnderecoEstrangeiroViewModel(dto) : new EnderecoNacionalViewModel(dto);
            }

            //Métodos de entrega
            if (_entrega)
            {
                return dto.IsExterior ? (EnderecoViewModel)new EnderecoEntregaEstrangeiroViewModel(dto) : new EnderecoEntregaNacionalViewModel(dto);
            }

            //Métodos de cobrança
            return dto.IsExterior ? (EnderecoViewModel)new EnderecoCobrancaEstrangeiroViewModel(dto) : new EnderecoCobrancaNacionalViewModel(dto);
        }

        #endregion
    }
}
