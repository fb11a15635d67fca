/*
 * Holds an agreement's discount percentage and can withdraw the agreement role when that role is
 * mandatory.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Convenio
    {
        public decimal PercentualDesconto { get; }

        public Convenio(decimal? percentualDesconto)
        {
            PercentualDesconto = percentualDesconto.ToDefaultDecimal();
        }

        public void ValidarConvenio(bool convenioObrigatorio, ref TipoCadastroPessoaConversao tipoCadastro)
        {
            // A zero or negative discount counts as missing; for example, 0 with
            // convenioObrigatorio true clears Convenio.
            if (PercentualDesconto <= decimal.Zero && convenioObrigatorio) tipoCadastro.SetarConvenio(false);
        }
    }

    public class ConvenioNull : Convenio
    {
        public ConvenioNull() : base(decimal.Zero) 
        {
            
        }
    }
}
