/*
 * Defines a sector entity whose only own data is a required description. The constructor checks
 * that the description is not empty, stores it and passes its words to
 * AdicionarInformacaoPesquisa. SetorProxy and MorfarSetorHistorico use fluent factories to copy
 * the Id, as a string, and the description into new objects. The history object reads both values
 * from the proxy.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores
{
    [CollectionName("Setores")]
    public class Setor : Entity
    {
        public Setor(string descricao, bool ativo = true, TimeSpan versao =
            new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
            : base(ativo, versao, id)
        {
            // Any length from 1 upward passes, so only an empty description is rejected. The
            // message names Descricao and the runtime type.
            AssertionConcern.AssertArgumentLength
                (descricao, 1, int.MaxValue,
                string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido,
                    "Descricao", GetType().Name));

            Descricao = descricao;
            // Split() with no separator breaks on whitespace, so "Loja Centro" yields two words.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        public virtual string Descricao { get; protected set; }

        public virtual ISetorProxy SetorProxy =>
            FluentFactory<SetorProxyFactory>.Init()
                .SetarSetorReferencia(Id.ToString())
                .SetarDescricao(Descricao).Criar();

        public virtual SetorHistorico MorfarSetorHistorico()
        {
            SetorHistorico impostoConfiguracaoHistorico =
                FluentFactory<SetorHistoricoFactory>.Init()
                .SetarSetorReferencia(SetorProxy.SetorReferencia)
                .SetarDescricao(SetorProxy.Descricao)
                .Criar();

            return impostoConfiguracaoHistorico;
        }

        public Setor() { }
    }
}
