/*
 * Builds a serializable cost-price change record. SetarAlteracaoPrecoCompra stores the id and
 * description, then turns each integer code into a cost-constituent object and appends it to
 * ConstituidoresPrecoCusto, which the constructor creates empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using TalriBex.Framework.Models.Util.ProdutosServicos;

namespace TalriBex.Framework.Models.Cadastros.AlteracaoPreco
{
    [DataContract(Name = "alteracaoprecocusto")]
    public class AlteracaoPrecoCustoConversao
    {
        [DataMember(Name = "cod", Order = 1)]
        public int Id { get; private set; }

        [DataMember(Name = "descricao", Order = 2)]
        public string Descricao { get; private set; }

        [DataMember(Name = "constituidores", Order = 5)]
        public List<ConstituidorBasePrecoCusto> ConstituidoresPrecoCusto { get; }

        public AlteracaoPrecoCustoConversao()
        {
            // This list is created once here and is never replaced or cleared, so a second
            // SetarAlteracaoPrecoCompra call appends to the constituents from the first call.
            ConstituidoresPrecoCusto = new List<ConstituidorBasePrecoCusto>();
        }

        public void SetarAlteracaoPrecoCompra(int id, string descricao, List<int> constituidoresPrecoCusto)
        {
            Id = id;
            Descricao = descricao;
            SetarConstituidoesPrecoCusto(constituidoresPrecoCusto);
        }

        private void SetarConstituidoesPrecoCusto(List<int> constituidoresPrecoCusto)
        {
            // Codes are converted and added in input order, duplicates included. A null list
            // throws NullReferenceException here, after Id and Descricao have already been set.
            constituidoresPrecoCusto.ForEach(constituidor =>
            {
                var constituidorBasePrecoCusto =  ConstituidorPrecoCusto.ObjetoConstituidorPrecoDeCusto(constituidor);

                ConstituidoresPrecoCusto.Add(constituidorBasePrecoCusto);
            });
        }
    }
}
