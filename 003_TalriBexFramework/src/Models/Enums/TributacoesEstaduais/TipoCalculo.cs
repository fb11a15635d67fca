/*
 * Six distinct values 0 to 5, and all ten aliases map to 0 or 1, so Interna, Valor and
 * INICIALIZACAO compare equal to NaoContribuinte. NaoContribuinte is 0 here but 6 in
 * TipoClassificacao, so casting between the two changes meaning.
 */
namespace TalriBex.Framework.Models.Enums.TributacoesEstaduais
{
    public enum TipoCalculo
    {
        NaoContribuinte = 0,
        Contribuinte = 1,
        Industria = 2,
        IndustriaSimplesNacional = 3,
        Publico = 4,
        ContribuinteSimplesNacional = 5,
        Interna = NaoContribuinte,
        Interestadual = Contribuinte,
        Interno = NaoContribuinte,
        Externo = Contribuinte,
        Valor = NaoContribuinte,
        Aliquota = Contribuinte,
        Insercao = NaoContribuinte,
        Retencao = Contribuinte,
        NormalTributavam = NaoContribuinte,
        INICIALIZACAO = NaoContribuinte,
    }
}
