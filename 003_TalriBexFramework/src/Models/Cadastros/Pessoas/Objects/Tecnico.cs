/*
 * Technician collaborator that adds nothing to Colaborador. The null variant uses TotalVenda
 * commission, zero percentage, an empty region and the TotalLiquido base.
 */
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Tecnico : Colaborador
    {
        public Tecnico(TipoComissao tipoComissao, decimal? percentualComissao, string regiaoAtuacao, TipoBaseCalculoComissao baseCalculoComissao)
            : base(tipoComissao, percentualComissao, regiaoAtuacao, baseCalculoComissao)
        {
        }
    }

    public class TecnicoNull : Tecnico 
    {
        public TecnicoNull() 
            : base(TipoComissao.TotalVenda, 0, string.Empty, TipoBaseCalculoComissao.TotalLiquido)
        {

        }
    }
}
