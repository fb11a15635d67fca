/*
 * Caixa SICOB delivery modes are numbered from 0, so default and unset values mean
 * PostagemPeloCedente. Values 1 to 4 cover post, agency, e-mail and SMS.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public enum EnumTipoDistribuicaoCaixaSicob
    {
        [Descricao("Postagem pelo Cedente")]
        PostagemPeloCedente = 0,
        [Descricao("Sacado via Correios")]
        SacadoViaCorreios = 1,
        [Descricao("Cedente via Agência CAIXA")]
        CedenteViaAgenciaCaixa = 2,
        [Descricao("Sacado via e-mail")]
        SacadoViaEmail = 3,
        [Descricao("Sacado via SMS")]
        SacadoViaSMS = 4
    }
}
