/*
 * Abstract base for commissioned collaborators such as Tecnico and Vendedor. The constructor
 * normalises the commission percentage, the region and the calculation base, and ToDefaultEnum
 * falls back to TotalLiquido for the base.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public abstract class Colaborador
    {
        public TipoComissao TipoComissao { get; } 
        public decimal PercentualComissao { get; }
        public string RegiaoAtuacao { get; }
        public TipoBaseCalculoComissao TipoBaseCalculoComissao { get; }

        protected Colaborador(TipoComissao tipoComissao, decimal? percentualComissao, string regiaoAtuacao, TipoBaseCalculoComissao baseCalculoComissao)
        {
            TipoComissao = tipoComissao;
            PercentualComissao = percentualComissao.ToDefaultDecimal();
            RegiaoAtuacao = regiaoAtuacao.ToStringEmpty();
            TipoBaseCalculoComissao = baseCalculoComissao.ToDefaultEnum(TipoBaseCalculoComissao.TotalLiquido);
        }

        /// <summary>
        /// Does nothing by default, so a subclass that does not override it leaves the caller's
        /// flags untouched.
        /// </summary>
        public virtual void ValidarColaborador(bool colaboradorObrigatorio, ref TipoCadastroPessoaConversao tipoCadastro)
        {
        }
    }
}
