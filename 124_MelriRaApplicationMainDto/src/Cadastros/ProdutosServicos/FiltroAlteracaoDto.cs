/*
 * A filter that adds a price-change record and percentage flags to the base filter. Both
 * properties start as null-variant instances and reject null, so code reading them never meets a
 * null reference.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class FiltroAlteracaoDto : FiltroDto
    {
        public virtual AlteracaoPrecoDto AlteracaoPreco
        {
            get { return _alteracaoPreco; }
            set { _alteracaoPreco = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private AlteracaoPrecoDto _alteracaoPreco = new AlteracaoPrecoDtoNull();

        public virtual AlteracaoPercentualDto Percentual
        {
            get { return _percentual; }
            set { _percentual = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        /// <summary>
        /// With this default every flag reads false, so no figure is selected until a real instance
        /// is assigned.
        /// </summary>
        private AlteracaoPercentualDto _percentual = new AlteracaoPercentualDtoNull();
    }
}
