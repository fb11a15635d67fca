using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoContabil
{
    /// <summary>
    /// Base para a criação de objetos para gerar dados para o Zenrizo Contábil.
    /// Cada empresa (alvo) terá seus próprios objetos.
    /// </summary>
    [CollectionNameAttribute("DadosZenrizoContabil")]
    public abstract class ObjetoZenrizoContabil : EntityVersao, IEntityEmpresa
    {
        #region Construtores

        /// <summary>
        /// Construtor protegido de ObjetoZenrizoContabil.
        /// </summary>
        /// <param name="sincronizado">Indica se o item está sincronizado ou não.</param>
        /// <param name="referencia">Referência para vincular a informação com o item de origem.</param>
        /// <param name="empresaReferencia">Empresa que está referenciada.</param>
        /// <param name="numero">Número do nota, cupom, etc.</param>
        /// <param name="data">Data da inclusão do item.</param>
        /// <param name="modelo">Nome do Documento Fiscal, extrato, etc.</param>
        /// <param name="statusObjetoZenrizoContabil">Indica se o item foi enviado com sucesso para o Zenrizo Contábil.</param>
        /// <param name="versao">The versão.</param>
        /// <param name="id">The identifier.</param>
        protected ObjetoZenrizoContabil(bool sincronizado, ObjectId referencia, ObjectId empresaReferencia, long numero, DateTime data, string modelo, StatusObjetoZenrizoContabil statusObjetoZenrizoContabil, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
        {
            // Runs first so the version and id are set before the validation below, which uses
            // GetType() for its message.
            SolicitarNovaVersao(versao, id);

            // A default ObjectId is rejected because Referencia is how the record is linked back
            // to its source item and how PorReferencia finds it. EmpresaReferencia has no such
            // check, so a record can be built without a company and then never matches PorEmpresa.
            AssertionConcern.AssertArgumentFalse(referencia.IsDefaultOrEmpty(), string.Format(Messages.exception_NaoPodeSerNulo, "Referência", GetType().Name));

            Sincronizado = sincronizado;
            Referencia = referencia;
            EmpresaReferencia = empresaReferencia;
            Numero = numero;
            Data = data;
            Modelo = modelo;
            StatusObjetoZenrizoContabil = statusObjetoZenrizoContabil;
        }

        /// <summary>
        /// Construtor padrão.
        /// </summary>
        public ObjetoZenrizoContabil()
        {

        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Propriedade que indica se o item foi sincronizado ou não.
        /// </summary>
        [Index("Sincronizado")]
        public virtual bool Sincronizado { get; protected set; }

        /// <summary>
        /// Referência para vincular a informação com o item de origem.
        /// </summary>
        [Index("Referencia")]
        public virtual ObjectId Referencia { get; protected set; }

        /// <summary>
        /// Id da empresa
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Número do nota, cupom, etc.
        /// </summary>
        public virtual long Numero { get; protected set; }

        /// <summary>
        /// Data da inclusão do item.
        /// </summary>
        public virtual DateTime Data { get; protected set; }

        /// <summary>
        /// Nome do Documento Fiscal, extrato, etc.
        /// </summary>
        public virtual string Modelo { get; protected set; }

        /// <summary>
        /// Indica se o item foi enviado com sucesso para o Zenrizo Contábil.
        /// </summary>
        public virtual StatusObjetoZenrizoContabil StatusObjetoZenrizoContabil { get; protected set; }

        #endregion Propriedades

        #region Funções

        /// <summary>
        /// Marcar como não sincronizado.
        /// </summary>
        public virtual ObjetoZenrizoContabil SetarNaoSincronizado()
        {
            // Returning to not synchronized also resets the status to Pendente, so the item
            // matches PorNaoSincronizado again even if it had been left as Processando.
            Sincronizado = false;
            StatusObjetoZenrizoContabil = StatusObjetoZenrizoContabil.Pendente;
            return this;
        }

        /// <summary>
        /// Setar o status do objeto que foi enviado ou não
        /// </summary>
        /// <param name="statusObjetoZenrizoContabil">StatusObjetoZenrizoContabil</param>
        public virtual ObjetoZenrizoContabil SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil statusObjetoZenrizoContabil)
        {
            // Changes only the status; Sincronizado is untouched, so callers must use
            // SetarSincronizado or SetarNaoSincronizado to keep the two in step.
            StatusObjetoZenrizoContabil = statusObjetoZenrizoContabil;
            return this;
        }

        /// <summary>
        /// Marcar como sincronizado.
        /// </summary>
        public virtual void SetarSincronizado()
        {
            // Does not change the status, and unlike the other setters it returns nothing, so it
            // cannot be chained.
            Sincronizado = true;
        }

        #endregion Funções
    }

    /// <summary>
    /// Self-referencing generic: T is the concrete factory, so SetarSincronizado returns the
    /// subclass type and calls can be chained.
    /// </summary>
    public class ObjetoZenrizoContabilFactory<T> : FactoryEntityBase<T> where T : ObjetoZenrizoContabilFactory<T>
    {
        protected bool Sincronizado;
        public virtual T SetarSincronizado(bool sincronizado)
        {
            Sincronizado = sincronizado;
            // The cast is valid only because the constraint forces T to be a subclass of this
            // factory; a subclass that passes a different T would fail here at runtime.
            return (T)this;
        }
    }

    public static class ObjetoZenrizoContabilSpecifications
    {
        /// <summary>
        /// Specification que gera query para encontrar os itens que não estão sincronizados e não estão em processamento
        /// </summary>
        /// <returns>Uma nova instância de DirectSpecification.</returns>
        public static ISpecification<ObjetoZenrizoContabil> PorNaoSincronizado()
        {
            // Items in Processando are left out so a second run does not pick up an item already
            // being sent, even though it is still not synchronized.
            return new DirectSpecification<ObjetoZenrizoContabil>(x => x.Sincronizado == false && x.StatusObjetoZenrizoContabil != StatusObjetoZenrizoContabil.Processando);
        }

        /// <summary>
        /// Specification que gera query para encontrar os itens que retornaram
        /// </summary>
        /// <returns>Uma nova instância de DirectSpecification.</returns>
        public static ISpecification<ObjetoZenrizoContabil> PorRetornoDiferenteEnviadoComSucesso()
        {
            // Despite the name, EnviadoSucesso is one of the accepted values; only the other
            // statuses (such as Processando) are excluded.
            return new DirectSpecification<ObjetoZenrizoContabil>(x => x.StatusObjetoZenrizoContabil == StatusObjetoZenrizoContabil.Pendente ||
                                                                       x.StatusObjetoZenrizoContabil == StatusObjetoZenrizoContabil.EnviadoErro ||
                                                                       x.StatusObjetoZenrizoContabil == StatusObjetoZenrizoContabil.EnviadoSucesso);
        }

        /// <summary>
        /// Cria uma nova especificação baseada em uma especificação existente adicionando uma especificação que requer todos os filhos de uma empresa a serem incluídos nos resultados
        /// </summary>
        /// <param name="specification">As especificação.</param>
        /// <param name="empresaId">The empresa identifier.</param>
        /// <returns>Uma nova instância de AndSpecification.</returns>
        public static ISpecification<ObjetoZenrizoContabil> PorEmpresa(this ISpecification<ObjetoZenrizoContabil> specification, ObjectId empresaId)
        {
            // Combines with the existing specification instead of replacing it, so calls can be
            // chained onto PorNaoSincronizado and the others.
            return new AndSpecification<ObjetoZenrizoContabil>(specification, new DirectSpecification<ObjetoZenrizoContabil>(x => x.EmpresaReferencia.Equals(empresaId)));
        }

        /// <summary>
        /// Cria uma nova especificação baseada em uma especificação existente adicionando uma especificação que requer uma referência (id da movimentação feita) ser
        /// por um tipo de Movimentação informada.
        /// </summary>
        /// <param name="specification">As especificação.</param>
        /// <param name="movimentacaoId">The movimentacao identifier.</param>
        /// <returns>Uma nova instância de AndSpecification.</returns>
        public static ISpecification<ObjetoZenrizoContabil> PorReferencia(this ISpecification<ObjetoZenrizoContabil> specification, ObjectId movimentacaoId)
        {
            // Matches on Referencia only, so every record created for the same source item is
            // returned.
            return new AndSpecification<ObjetoZenrizoContabil>(specification, new DirectSpecification<ObjetoZenrizoContabil>(x => x.Referencia.Equals(movimentacaoId)));
        }

        /// <summary>
        /// Cria uma nova especificação baseada em uma especificação existente adicionando uma especificação que requer os itens a serem de uma data de inclusão informada.
        /// </summary>
        /// <param name="specification">As especificação.</param>
        /// <param name="dataInicial">The data inicial.</param>
        /// <param name="dataFinal">The data final.</param>
        /// <returns>Uma nova instância de AndSpecification.</returns>
        public static ISpecification<ObjetoZenrizoContabil> PorDataInclusao(this ISpecification<ObjetoZenrizoContabil> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // The range is on insertion time, derived from the id, not on the Data property; a
            // record whose Data was set to another day is still filtered by when it was created.
            return new AndSpecification<ObjetoZenrizoContabil>(specification, internalPorDataInclusao(dataInicial, dataFinal));
        }

        /// <summary>
        /// Cria os ids Inicial e Final das datas informadas
        /// </summary>
        /// <param name="dataInicial">The data inicial.</param>
        /// <param name="dataFinal">The data final.</param>
        /// <returns>Uma nova instância de AndSpecification.</returns>
        private static ISpecification<ObjetoZenrizoContabil> internalPorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            // Filters on Id rather than Data: an ObjectId begins with its creation time in
            // seconds, so ids made from the two dates bound the range by when the document was
            // inserted. Generated ids also carry machine, process and counter bytes, so a document
            // created in the same second as a bound may fall on either side of it.
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            // The upper bound uses ToFinalDia so the whole final day is included; for a range from
            // 1st to 3rd, documents inserted at any time on the 3rd still match.
            var idDataFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            // Both limits are inclusive. If dataInicial is after dataFinal, no document can
            // satisfy both and the query returns nothing.
            return new AndSpecification<ObjetoZenrizoContabil>(new DirectSpecification<ObjetoZenrizoContabil>(s => s.Id >= idDataInicial),
                new DirectSpecification<ObjetoZenrizoContabil>(s => s.Id <= idDataFinal));
        }

    }
}
