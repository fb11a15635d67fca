/*
 * Defines a department as a persisted entity whose description is required, stored trimmed and
 * split into words for the base entity's search information. The constructor runs the length check
 * before it trims, splits or stores the text. The proxy property builds a fresh reference object
 * from the current Id and description on each read. The history conversion copies the department's
 * reference and description from that proxy.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.Departamentos;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos
{
    [CollectionName("Departamentos")]
    public class Departamento : Entity
    {
        public Departamento(string descricao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // A minimum length of 1 rejects an empty description before anything is stored.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));

            Descricao = descricao.Trim();
            // With no arguments, Split breaks on whitespace, so " Loja Centro " is trimmed and
            // passed on as the words "Loja" and "Centro".
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        public Departamento()
        {
        }

        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Being expression-bodied, this creates a new proxy on each access, with the Id converted
        /// to its string form.
        /// </summary>
        public virtual IDepartamentoProxy DepartamentoProxy
            => FluentFactory<DepartamentoProxyFactory>.Init().SetarDepartamentoReferencia(Id.ToString()).SetarDescricao(Descricao).Criar();
        
        /// <summary>
        /// The proxy is read twice here, so two proxy instances are built for one history object.
        /// </summary>
        public virtual DepartamentoHistorico MorfarDepartamentoHistorico()
            => FluentFactory<DepartamentoHistoricoFactory>.Init()
                .SetarDepartamentoReferencia(DepartamentoProxy.DepartamentoReferencia)
                .SetarDescricao(DepartamentoProxy.Descricao)
                .Criar();
    }
}
