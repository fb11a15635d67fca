/*
 * Tax regimes 1 to 4, where NaoInformado at 4 has no label. The three aliases map onto 2, 3 and 1;
 * ExceçaoSimplesCredito is spelled with a ç and equals SimplesNacional.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Pessoa
{
    public enum TipoRegimeTributario
    {
        [Description("Simples Nacional")]
        SimplesNacional = 1,
        [Description("Simples Nacional Receita Bruta")]
        SimplesNacionalReceitaBruta = 2,
        [Description("Regime Normal")]
        RegimeNormal = 3,
        NaoInformado = 4,
        SimplesNacionalSubExcessoReceita = SimplesNacionalReceitaBruta,
        RegimeNormalRecolhimentoLucroPresumido = RegimeNormal,
        ExceçaoSimplesCredito = SimplesNacional,
    }
}
