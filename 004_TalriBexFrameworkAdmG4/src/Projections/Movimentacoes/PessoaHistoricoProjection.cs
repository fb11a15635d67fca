using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes
{
    /// <summary>
    ///     Disponibiliza métodos de extensão responsáveis por converter o objeto do G4 para o modelo de conversão de pessoa histórico.
    /// </summary>
    public static class PessoaHistoricoProjection
    {
        #region Métodos Públicos

        /// <summary>
        ///     Cria o histórico da pessoa.
        /// </summary>
        /// <param name="movimentacaoConversao">Movimentação de conversão.</param>
        /// <param name="pessoaHistorico">Histórico da pessoa do G4.</param>
        public static void CriarPessoaHistorico(this MovimentacaoConversao movimentacaoConversao,
            PessoaHistorico pessoaHistorico)
        {
            // Enum values are passed by name, so renaming an enum member changes the converted
            // text.
            movimentacaoConversao.SetarPessoaHistorico(pessoaHistorico.CodigoPessoa, pessoaHistorico.Nome,
                pessoaHistorico.Documento, pessoaHistorico.Rg, pessoaHistorico.Ie, pessoaHistorico.Suframa,
                pessoaHistorico.Classificacao.GetNameEnum(),
                pessoaHistorico.IndicadorOperacaoConsumidorFinal.GetNameEnum(), pessoaHistorico.IndicadorIeDestinatario.GetNameEnum(),
                pessoaHistorico.TelefonePrincipal, pessoaHistorico.EmailPrincipal, pessoaHistorico.Numero,
                pessoaHistorico.Logradouro, pessoaHistorico.Bairro, pessoaHistorico.Cep, pessoaHistorico.Complemento,
                pessoaHistorico.CodigoPostal, pessoaHistorico.CodigoIbgeMunicipio, pessoaHistorico.CodigoBacenPais,
                false);
        }

        #endregion
    }
}
