/*
 * Seller collaborator that adds an internal code to the Colaborador commission data. VendedorNull
 * uses code 0, TotalVenda commission, zero percentage, an empty region and the TotalLiquido base.
 */
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Vendedor : Colaborador
    {
        public long CodigoInterno { get; }

        public Vendedor(long codigoInterno, TipoComissao tipoComissao, decimal? percentualComissao, string regiaoAtuacao, TipoBaseCalculoComissao baseCalculoComissao) 
            : base(tipoComissao, percentualComissao, regiaoAtuacao, baseCalculoComissao)
        {
            CodigoInterno = codigoInterno;
        }
    }

    public class VendedorNull : Vendedor
    {
        public VendedorNull()
            : base(0, TipoComissao.TotalVenda, 0, string.Empty, TipoBaseCalculoComissao.TotalLiquido)
        {
        }
    }
}
