using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas
{
    /// <summary>
    /// Aggregate Root & Entity class
    /// </summary>
    [CollectionName("Marcas")]
    public class Marca : Entity
    {
        public Marca(string descricao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            //Ao chamar o construtivo base (da class 'entity') ele dispara as validações referentes a 'Entity'
            : base(ativo, versao, id)
        {
            // The length is only bounded below, so any non-empty description passes.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Resources.Messages.exception_Invalido, "Descricao", this.GetType().Name));

            //pós validação
            Descricao = descricao;

            //adiciona informação de pesquisa
            this.AdicionarInformacaoPesquisa(Descricao.Split(new char[] { }));

            //adiciona informação de pesquisa da descricao para relatorios
            DescricaoPesquisa = HelperString.RemoveDiacritics(Descricao).ToLower();
        }

        /// <summary>
        /// This constructor skips validation and leaves DescricaoPesquisa unset.
        /// </summary>
        public Marca()
        {
        }

        #region Properties Mapping

        public virtual string Descricao { get; protected set; }


        public virtual string DescricaoPesquisa { get; protected set; }

        #endregion

        /// <summary>
        /// Cria o model de Ecommerce para envio
        /// </summary>
        /// <returns>MarcaEcommerce contendo as informações para utilização com o Ecommerce</returns>
        public virtual MarcaEcommerce ObterMarcaEcommerce()
        {
            // The store record carries the Id as text, so it links back to this Marca.
            return MarcaEcommerce.Criar()
                .ComIdSistema(this.Id.ToString())
                .ComNome(this.Descricao);
        }
    }
}
