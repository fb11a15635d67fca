/*
 * Fills the person data of a MovimentacaoConversao, either as a bare id or from the person history
 * snapshot stored with the movement. The history path takes one document of each kind, a phone, an
 * email and an address from the snapshot's lists. It passes them, together with the NF-e
 * indicators, to a single SetarPessoaHistorico call.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.FrameworkG5.Projections.Pessoas.Validations;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes
{
    public static class PessoaHistoricoProjection
    {
        /// <summary>
        /// Records only the id and reads no history lists.
        /// </summary>
        public static void CriarPessoaSemHistorico(this MovimentacaoConversao movimentacaoConversao, int idPessoa)
        {
            movimentacaoConversao.SetarPessoaSemHistorico(idPessoa);
        }

        public static void CriarPessoaHistorico(this MovimentacaoConversao movimentacaoConversao, MovimentacaoPessoaHistorico pessoaHistorico, MovimentacaoIdentificacaoNfe? identificacaoNfe)
        {
            // The main document is the first CPF, CNPJ or other document in list order. The other
            // lookups each take the first entry of their type and give a null number when none
            // exists.
            var doc = pessoaHistorico.MovimentacoesDocumentosHistorico.FirstOrDefault(p => p.Tipo is Documento.Cpf or Documento.Cnpj or Documento.OutroDocumento);
            var docInscricaoEstadual = pessoaHistorico.MovimentacoesDocumentosHistorico.FirstOrDefault(p => p.Tipo is Documento.InscricaoEstadual);
            var docRg = pessoaHistorico.MovimentacoesDocumentosHistorico.FirstOrDefault(p => p.Tipo is Documento.Rg);
            var docSuframa = pessoaHistorico.MovimentacoesDocumentosHistorico.FirstOrDefault(p => p.Tipo is Documento.Suframa);
            var classeCalculo = ValidarClassificacaoPessoa.ValidaClassificacaoPessoa(pessoaHistorico.TipoCalculo).GetNameEnum();


            var telefonePrincipal = pessoaHistorico.MovimentacoesTelefonesHistorico.FirstOrDefault(p => p.Tipo is Telefone.Principal);
            // Takes the first email of any kind, while phone and address require the Principal
            // type.
            var email = pessoaHistorico.MovimentacoesEmailsHistorico.FirstOrDefault();
            var endereco = pessoaHistorico.MovimentacoesEnderecosHistorico.FirstOrDefault(p => p.Tipo is Endereco.Principal);

            // Missing address parts are passed as null, and the IBGE municipality and BACEN
            // country codes default to 0. The last argument is true only when IdPessoa equals 4.
            movimentacaoConversao.SetarPessoaHistorico(
               pessoaHistorico.IdPessoa,
               pessoaHistorico.Nome,
               doc?.Numero,
               docInscricaoEstadual?.Numero,
               docRg?.Numero,
               docSuframa?.Numero,
               classeCalculo,
               ObterIndicadorOperacaoConsumidor(identificacaoNfe),
               ObterIndicadorIeDestinatario(identificacaoNfe),
               telefonePrincipal?.Numero,
               email?.Endereco,
               endereco?.Numero,
               endereco?.Logradouro,
               endereco?.Bairro,
               endereco?.Cep,
               endereco?.Complemento,
               string.Empty,
               endereco?.CodigoIbgeMunicipio ?? 0,
               endereco?.CodigoBacenPais ?? 0,
               pessoaHistorico.IdPessoa == 4);
        }

        /// <summary>
        /// Without NF-e identification the Padrao name comes from ToString. Otherwise the stored
        /// indicator's name comes from GetNameEnum.
        /// </summary>
        private static string ObterIndicadorOperacaoConsumidor(MovimentacaoIdentificacaoNfe? identificacaoNfe)
        {
            if (identificacaoNfe is null)
            {
                return IndicadorOperacaoConsumidor.Padrao.ToString();
            }

            return identificacaoNfe.IndicadorOperacaoConsumidor.GetNameEnum();
        }

        /// <summary>
        /// Uses the same fallback rule for the recipient IE indicator.
        /// </summary>
        private static string ObterIndicadorIeDestinatario(MovimentacaoIdentificacaoNfe? identificacaoNfe)
        {
            if(identificacaoNfe is null)
            {
                return IndicadorIeDestinatario.Padrao.ToString();
            }

            return identificacaoNfe.IndicadorIeDestinatario.GetNameEnum();
        }
    }
}
