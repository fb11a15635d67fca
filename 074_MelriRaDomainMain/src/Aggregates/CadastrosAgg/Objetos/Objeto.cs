/*
 * Defines the base registered object stored as an entity. Its constructor checks the description
 * and the custom fields, then copies the values into protected-set properties. It also feeds
 * search terms to the inherited AdicionarInformacaoPesquisa: the person reference, each word of
 * the description, and each custom field's InformacaoPesquisa. The parameterless constructor skips
 * all of that.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos
{
    [CollectionName("Objetos")]
    public class Objeto : Entity
    {
        public Objeto(string descricao, string modelo, string marca, ObjectId pessoaReferencia, bool locacao,
            int quantidadeLocacaoMesmoPeriodo, string planoContaCodigoUnico, string centroCustoCodigoUnico, IEnumerable<ICampoPersonalizado> camposPersonalizado = null, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            var campoPersonalizado = camposPersonalizado.ToListEmptyWhenNull();

            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
               string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            // Groups the custom fields by TipoPersonalizado and fails if any group holds more than
            // one, e.g. two fields of the same type are rejected while two fields of different
            // types pass.
            AssertionConcern.AssertArgumentFalse(campoPersonalizado.GroupBy(x => x.TipoPersonalizado).Any(x => x.Count() > 1),
                "Campos personalizados com tipo duplicado.");

            Descricao = descricao;
            Modelo = modelo;
            Marca = marca;
            Locacao = locacao;
            QuantidadeLocacaoMesmoPeriodo = quantidadeLocacaoMesmoPeriodo;
            PessoaReferencia = pessoaReferencia;

            // A default ObjectId reference contributes no search term.
            if (!HelperObjectId.IsDefaultOrEmpty(pessoaReferencia))
                AdicionarInformacaoPesquisa(pessoaReferencia.ToStringOrEmpty());

            // Split() with no arguments splits on whitespace, so "Furadeira de impacto" adds three
            // search terms.
            AdicionarInformacaoPesquisa(Descricao.Split());

            // With no custom fields the property is never assigned, so CamposPersonalizado stays
            // null rather than becoming an empty list.
            if (campoPersonalizado.Any())
            {
                CamposPersonalizado = campoPersonalizado;

                foreach (var campoPersonalizadoItem in CamposPersonalizado)
                {
                    AdicionarInformacaoPesquisa(campoPersonalizadoItem.InformacaoPesquisa.Split());
                }
            }

            PlanoContaCodigoUnico = planoContaCodigoUnico;
            CentroCustoCodigoUnico = centroCustoCodigoUnico;
        }

        #region Propriedades

        /// <summary>
        /// Setters are protected, so values change only in these constructors or in derived types
        /// such as the vehicle and serial variants built by the factory.
        /// </summary>
        public virtual string Descricao { get; protected set; }
        public virtual string Modelo { get; protected set; }
        public virtual string Marca { get; protected set; }
        public virtual bool Locacao { get; protected set; }
        public virtual int QuantidadeLocacaoMesmoPeriodo { get; protected set; }

        /// <summary>
        /// Referência para <see cref="Pessoa"/>
        /// </summary>
        [Index("PessoaReferencia")]
        public virtual ObjectId PessoaReferencia { get; protected set; }
        public virtual string PlanoContaCodigoUnico { get; protected set; }
        public virtual string CentroCustoCodigoUnico { get; protected set; }
        public virtual IEnumerable<ICampoPersonalizado> CamposPersonalizado { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Runs none of the checks above and adds no search terms; every property keeps its default
        /// value.
        /// </summary>
        public Objeto()
        {
        }

        #endregion
    }
}
