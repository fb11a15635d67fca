#region Usings

using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Thin application layer over Habilitacao: it looks up the company (Emitente) by id and hands
    /// its CNPJ/CPF and state registration to the licence checks.
    /// </summary>
    public class HabilitacaoAppService : IHabilitacaoAppService
    {
        #region Props
        
        private readonly Habilitacao _habilitacao;
        private readonly IRepositoryRead<Emitente> _repositoryRead;

        #endregion

        #region Construtor

        public HabilitacaoAppService(
            Habilitacao habilitacao, 
            IRepositoryRead<Emitente> repositoryRead)
        {
            // Both dependencies are required; failing at construction keeps every method free of
            // null checks on them.
            AssertionConcern.AssertArgumentNotNull(habilitacao, "habilitacao");
            AssertionConcern.AssertArgumentNotNull(repositoryRead, "repositoryRead");

            _habilitacao = habilitacao;
            _repositoryRead = repositoryRead;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Valida o número de usuarios que será criado do sistema.
        /// </summary>
        /// <param name="idEmpresa">Id da empresa.</param>
        /// <param name="numeroDeUsuarios">Número de usuários.</param>
        /// <exception cref="Exception">Número de créditos ultrapassado.</exception>
        public void Validar(string idEmpresa, int numeroDeUsuarios)
        {
            // Unlike ValidarDataLimite, there is no null check on the company or on Carteira/Ie
            // here, so a missing company or wallet surfaces as a NullReferenceException rather
            // than a clear message.
            var empresa = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa));

            var credito = _habilitacao.ObterNumeroCreditos(
                empresa.CpfCnpj, empresa.Carteira.Ie.Numero);

            // Rejects when the count equals the credits as well, so with 5 credits at most 4 users
            // pass; a count of 5 throws.
            if (numeroDeUsuarios >= credito)
                throw new Exception("Número de créditos ultrapassado!");
        }

        /// <summary>
        /// Valida a data limite do plano, se estiver dentro da data.
        /// Se estourar a data do plano, executa uma exception.
        /// </summary>
        /// <param name="idEmpresa">Id da empresa.</param>
        /// <exception cref="Exception">Empresa não encontrada.</exception>
        public void ValidarDataLimite(string idEmpresa)
        {
            var empresa = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa));

            // Checked before the licence call so an unknown id gives a readable error instead of a
            // null dereference on CpfCnpj.
            if (empresa.IsNull())
                throw new Exception("Empresa não encontrada.");

            // A missing Carteira or Ie is passed on as an empty registration number instead of
            // failing here; the expiry rule itself lives in Habilitacao.
            _habilitacao.ValidarDataLimite(empresa.CpfCnpj, empresa.Carteira?.Ie?.Numero ?? String.Empty);
        }

        /// <summary>
        /// Obtêm os dados para criar o arquivo.
        /// </summary>
        /// <returns>Retorna os dados que será criado arquivo.</returns>
        public DadosArquivoHabilitacao ObterDadosArquivoHabilitacao()
        {
            return _habilitacao.DadosArquivoHabilitacao;
        }

        /// <summary>
        /// Obtém o conteúdo do arquivo de habilitação.
        /// </summary>
        /// <returns>Retorna o conteúdo do arquivo de habilitação.</returns>
        public string ObterArquivoHabilitacao()
        {
            var conteudoArquivoHabilitacao = _habilitacao.ObterConteudoArquivo();
            
            return conteudoArquivoHabilitacao;
        }

        #endregion
    }
}
