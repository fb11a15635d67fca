/*
 * Pairs a decimal Valor with an AlteracaoPrecoDto. The change starts as AlteracaoPrecoDtoNull and
 * its setter rejects null, while Valor defaults to 0 and is unchecked. KnownType lets the
 * serializer carry PrecoBaseDtoNull.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(PrecoBaseDtoNull))]
    public class PrecoBaseDto
    {
        public virtual decimal Valor { get; set; }

        private AlteracaoPrecoDto alteracaoPreco = new AlteracaoPrecoDtoNull();

        public virtual AlteracaoPrecoDto AlteracaoPreco
        {
            get
            {
                return this.alteracaoPreco;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.alteracaoPreco = value;
            }
        }

    }
}
