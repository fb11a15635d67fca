/*
 * Predominant activity codes for EFD Contribuições, each with a display text.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum AtividadePreponderanteEfdContribuicao
    {
        [Description("Industrial ou equiparado a industrial")]
        IndustrialOuEquiparadoAIndustrial = 0,

        [Description("Prestador de serviços")]
        PrestadorDeServicos = 1,

        [Description("Atividade de comércio")]
        AtividadeDeComercio = 2,

        [Description("Pessoas jurídicas referidas nos §§ 6º, 8º e 9º do art. 3º da Lei nº 9.718, de 1998")]
        PessoasJuridicasReferidas = 3,

        [Description("Atividade imobiliária")]
        AtividadeImobiliaria = 4,

        /// <summary>
        /// Values jump from 4 to 9, so 5 to 8 are not members; converting a stored number must not
        /// assume a contiguous range.
        /// </summary>
        [Description("Outros")]
        Outros = 9
    }
}
