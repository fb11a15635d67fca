namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Indicador de propriedade
    /// </summary>
    public enum IndicadorDePropriedade
    {
        /// <summary>
        /// Item de propriedade do informante e em seu poder
        /// </summary>
        ItemDePropriedadeDoInformanteEEmSeuPoder = 0,

        /// <summary>
        /// Item de propriedade do informante em posse de terceiros
        /// </summary>
        ItemDePropriedadeDoInformanteEmPosseDeTerceiros = 1,

        /// <summary>
        /// Item de propriedade de terceiros em posse do informante
        /// </summary>
        ItemDePropriedadeDeTerceirosEmPosseDoInformante = 2
    }
}
