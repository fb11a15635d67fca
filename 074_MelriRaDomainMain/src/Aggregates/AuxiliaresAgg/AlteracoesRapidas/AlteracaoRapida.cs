namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.OrigensAlteracoesRapidas;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using Main.Resources;
    using MongoDB.Bson;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Classe referente a entidade base para a coleção AlteracaoRapida.
    /// </summary>
    [CollectionName("AlteracoesRapidas")]
    public class AlteracaoRapida : EntityBase, IEntityEmpresa
    {
        #region Construtores

        /// <summary>
        /// Construtor da AlteracaoRapida.
        /// </summary>
        /// <param name="empresaReferencia"></param>
        /// <param name="origem"></param>
        /// <param name="campoFiltro"></param>
        /// <param name="campoAlterar"></param>
        /// <param name="idsProdutosServicosSelecionados"></param>
        /// <param name="nomeUsuario"></param>
        /// <param name="id"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlteracaoRapida(ObjectId empresaReferencia, OpcaoOrigemDadosAlteracaoRapida origem,
            CampoAlteracaoRapida campoFiltro, CampoAlteracaoRapida campoAlterar, IEnumerable<string>
            idsProdutosServicosSelecionados, string nomeUsuario, ObjectId id = default(ObjectId)) :
            base(id)
        {
            // Only the company id and the user name are checked for empty values; the selected ids
            // list is stored without any check, so it may be null or empty.
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(
                Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));
            // OpcaoOrigemDadosAlteracaoRapida is imported from an enum namespace, so if it is a
            // value type this not-null check can never fail and any value, including undefined
            // ones, passes.
            AssertionConcern.AssertArgumentNotNull(origem, string.Format(Messages.
                exception_NaoPodeSerNulo, "Origem", GetType().Name));
            // CampoFiltro and CampoAlterar are reference types, so a null here is rejected; the
            // same field may be passed for both, since nothing compares them.
            AssertionConcern.AssertArgumentNotNull(campoFiltro, string.Format(Messages.
                exception_NaoPodeSerNulo, "CampoFiltro", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(campoAlterar, string.Format(Messages.
                exception_NaoPodeSerNulo, "CampoAlterar", GetType().Name));
            // A null or empty user name is rejected, but a name made only of whitespace is
            // accepted.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(nomeUsuario), string.Format(
                Messages.exception_Invalido, "NomeUsuario", GetType().Name));

            // Assignments run only after every assertion has passed, so a failed check never
            // leaves a half-filled entity.
            EmpresaReferencia = empresaReferencia;
            Origem = origem;
            CampoFiltro = campoFiltro;
            CampoAlterar = campoAlterar;
            NomeUsuario = nomeUsuario;
            // The enumerable is kept as received, not copied, so if the caller later changes the
            // source collection, what this entity sees changes too.
            IdsProdutosServicosSelecionados = idsProdutosServicosSelecionados;

            // This is called with the user name after the fields are set, so it runs only for
            // entities built through this constructor; the empty constructor skips it.
            AdicionarInformacaoPesquisa(nomeUsuario);
        }

        /// <summary>
        /// Construtor vazio da AlteracaoRapida.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlteracaoRapida()
        {
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Referencia da empresa
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Origem dos dados que serão alterados, de onde estão vindo, para que seja alterados
        /// apenas os determinados dados da tabela do banco.
        /// </summary>
        public virtual OpcaoOrigemDadosAlteracaoRapida Origem { get; protected set; }

        /// <summary>
        /// Campo pelo qual será filtrado o select do banco para ser alterado apenas onde possui
        /// determinado valor setado aqui.
        /// </summary>
        public virtual CampoAlteracaoRapida CampoFiltro { get; protected set; }

        /// <summary>
        /// Campo onde o campo determinado variará
        /// </summary>
        public virtual CampoAlteracaoRapida CampoAlterar { get; protected set; }

        /// <summary>
        /// Ids dos produtos/serviços selecionados caso estejam sendo buscados
        /// por alíquotas ou no caso também do campo sendo o campo de produto/serviço
        /// e apenas possa conter esses ids presentes no mesmo
        /// </summary>
        public virtual IEnumerable<string> IdsProdutosServicosSelecionados { get; protected set; }

        /// <summary>
        /// Nome do usuario que está realizando alterações rápidas,
        /// para registro no log somente.
        /// </summary>
        public virtual string NomeUsuario { get; protected set; }

        /// <summary>
        /// Determina se a alteração rápida foi concluida
        /// </summary>
        public virtual bool Concluido { get; protected set; }

        /// <summary>
        /// Quantidade de registros alterados, relativo
        /// ao último progresso
        /// </summary>
        public virtual long RegistrosAlterados { get; protected set; }

        /// <summary>
        /// Erro
        /// </summary>
        public virtual string Erro { get; protected set; }

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Conclui a alteração rápida com base nos itens passados
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Concluir(long registros)
        {
            // Concluido is set without checking its previous value, so calling Concluir after
            // SetarErro marks the job as finished while the earlier Erro stays in place.
            Concluido = true;
            // The count is stored as given, with no check for a negative value, and it replaces
            // any earlier count.
            RegistrosAlterados = registros;
        }

        /// <summary>
        /// Define o erro com base no parametro passado
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarErro(string erro)
        {
            // An error also counts as conclusion, so Concluido alone cannot tell success from
            // failure; check Erro to tell them apart.
            Concluido = true;
            // A null or empty erro is stored as is, which leaves a concluded job with no error
            // text.
            Erro = erro;
        }

        #endregion Métodos
    }

    /// <summary>
    /// Factory da entidade AlteracaoRapida
    /// </summary>
    public class AlteracaoRapidaFactory : EntityBaseFactory<AlteracaoRapidaFactory>
    {
        #region Propriedades

        /// <summary>
        /// These fields start at their defaults, so a setter that is never called passes default or
        /// null to the constructor, which then throws for the company, filter field, change field
        /// and user name.
        /// </summary>
        private ObjectId _empresaReferencia;
        private OpcaoOrigemDadosAlteracaoRapida _origem;
        private CampoAlteracaoRapida _campoFiltroAlteracaoRapida;
        private CampoAlteracaoRapida _campoAlterarAlteracaoRapida;
        private string _nomeUsuario;
        private IEnumerable<string> _idsProdutosServicosSelecionados;

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Set do campo EmpresaReferencia
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AlteracaoRapidaFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // A string that cannot be parsed is expected to give an empty reference, which the
            // entity constructor then rejects as invalid.
            _empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        /// <summary>
        /// Set do campo Origem
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AlteracaoRapidaFactory SetarOrigem(OpcaoOrigemDadosAlteracaoRapida codigoOrigem)
        {
            _origem = codigoOrigem;
            return this;
        }

        /// <summary>
        /// Set do campo CampoFiltroAlteracaoRapida
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AlteracaoRapidaFactory SetarCampoFiltroAlteracaoRapida(CampoAlteracaoRapida campoFiltroAlteracaoRapida)
        {
            _campoFiltroAlteracaoRapida = campoFiltroAlteracaoRapida;
            return this;
        }

        /// <summary>
        /// Set do campo CampoAlterarAlteracaoRapida
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AlteracaoRapidaFactory SetarCampoAlterarAlteracaoRapida(CampoAlteracaoRapida campoAlterarAlteracaoRapida)
        {
            _campoAlterarAlteracaoRapida = campoAlterarAlteracaoRapida;
            return this;
        }

        /// <summary>
        /// Set do campo IdsProdutosServicosSelecionados
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AlteracaoRapidaFactory SetarIdsProdutosServicosSelecionados(
            IEnumerable<string> idsProdutosServicosSelecionados)
        {
            // Only the reference is kept, so changes the caller makes to the collection before
            // Criar is called show up in the entity.
            _idsProdutosServicosSelecionados = idsProdutosServicosSelecionados;
            return this;
        }

        /// <summary>
        /// Set do campo Nome Usuario
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AlteracaoRapidaFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// Criação da entidade.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AlteracaoRapida Criar() =>
            new AlteracaoRapida(_empresaReferencia, _origem,
                _campoFiltroAlteracaoRapida, _campoAlterarAlteracaoRapida, _idsProdutosServicosSelecionados,
                _nomeUsuario, Id);

        #endregion Métodos
    }
}
