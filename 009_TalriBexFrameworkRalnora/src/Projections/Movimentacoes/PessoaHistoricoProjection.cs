/*
 * Copies a PessoaHistorico snapshot onto a movement conversion in one setter call, turning its
 * enum fields into their names and filling two slots with fixed values.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes
{
    public static class PessoaHistoricoProjection
    {
        public static void CriarPessoaHistorico(this MovimentacaoConversao movimentacaoConversao, PessoaHistorico pessoaHistorico)
        {
            // The sixth argument is always an empty string and the last one always false; nothing
            // from the source record feeds them.
            movimentacaoConversao.SetarPessoaHistorico(pessoaHistorico.IdPessoa, pessoaHistorico.Nome, pessoaHistorico.Documento, pessoaHistorico.Rg,
                pessoaHistorico.Ie, string.Empty, pessoaHistorico.Classificacao.GetNameEnum(), pessoaHistorico.IndicadorOperacaoConsumidorFinal.GetNameEnum(),
                pessoaHistorico.IndicadorIeDestinatario.GetNameEnum(), pessoaHistorico.TelefonePrincipal, pessoaHistorico.EmailPrincipal, pessoaHistorico.Numero, pessoaHistorico.Logradouro,
                pessoaHistorico.Bairro, pessoaHistorico.Cep, pessoaHistorico.Complemento, pessoaHistorico.CodigoPostal,
                pessoaHistorico.CodigoIbgeMunicipio, pessoaHistorico.CodigoBacenPais, false);
        }
    }
}
