using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NaturezasReceita;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas
{
    /// <summary>
    /// Classe PISCOFINSNaoTributadoComNaturezaReceitaSaida
    /// </summary>
    public partial class PISCOFINSNaoTributadoComNaturezaReceitaSaida : PISCOFINSSaida, IPISCOFINSDigitado
    {
        #region Propriedades Virtuais

        /// <summary>
        /// Natureza de receita 
        /// </summary>
        public virtual NaturezaReceita NaturezaReceita { get; protected set; }

        /// <summary>
        /// Abater o valor da Pis Cofins do total liquido da nota
        /// </summary>
        public virtual bool AbaterValorPisCofinsDoTotalLiquido { get; protected set; }

        /// <summary>
        /// Tipo de retenção do PisCofins
        /// </summary>
        public virtual TipoRetencaoPisCofins TipoRetencaoPisCofins { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Novo PISCOFINSNaoTributadoComNaturezaReceitaSaida
        /// </summary>        
        public PISCOFINSNaoTributadoComNaturezaReceitaSaida()
        {
            // InitializeData is not declared in this file; it is expected in another part of this
            // partial class or a base type, and is run here so instances built without
            // deserialization get the same defaults as deserialized ones.
            this.InitializeData(default(System.Runtime.Serialization.StreamingContext));
        }

        #endregion
    }
}
