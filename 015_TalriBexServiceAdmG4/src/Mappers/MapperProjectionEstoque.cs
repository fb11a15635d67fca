/*
 * Builds Estoque objects from result rows and enriches each one with data the caller loads
 * beforehand. Components and serials are looked up by product Codigo, and the IPI framing entry by
 * its numeric id. The custom-field dictionary is the one whose CODIGO matches the product. All of
 * these arrive through the constructor, so Map itself runs no further queries.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionEstoque : MapperProjection<Estoque>
    {
        /// <summary>
        /// An ILookup yields an empty sequence for a missing key, so a product without serials or
        /// components gets an empty list, not null.
        /// </summary>
        private readonly ILookup<string, Seriais> _seriais;
        private readonly ILookup<string, Composicao> _componentes;
        private readonly ILookup<int, Codigos_Enquadramento_Ipi> _codigosEnquadramentoIpi;
        private readonly IEnumerable<IDictionary<string, object>> _informacoesCamposPersonalizados;

        public MapperProjectionEstoque(ILookup<string, Seriais> seriais, ILookup<string, Composicao> componentes, ILookup<int, Codigos_Enquadramento_Ipi> codigosEnquadramentoIpi, IEnumerable<IDictionary<string, object>> informacoesCamposPersonalizados)
        {
            _seriais = seriais;
            _componentes = componentes;
            _codigosEnquadramentoIpi = codigosEnquadramentoIpi;
            _informacoesCamposPersonalizados = informacoesCamposPersonalizados;
        }

        public override IEnumerable<Estoque> Map(IEnumerable<object[]> allObjs)
        {
            var estoques = new List<Estoque>();

            var todosEstoque = allObjs.Select(objs => objs.To<Estoque>()).ToList();

            foreach (var e in todosEstoque)
            {
                var estoque = e.To<Estoque>();

                estoque.Componentes = _componentes[estoque.Codigo].ToList();
                estoque.Seriais = _seriais[estoque.Codigo].ToList();
                // Only the first entry for the id is used; the value is null when the id has no
                // entry.
                estoque.CodigosEnquadramentoIpi =
                    _codigosEnquadramentoIpi[e.Ipi_Codigo_Enquadramento_Id].FirstOrDefault();
                // Linear scan per product; the value is null when no custom-field row carries this
                // code.
                estoque.InformacoesCamposPersonalizados = _informacoesCamposPersonalizados.FirstOrDefault(i =>(string)i["CODIGO"] == estoque.Codigo);

                estoques.Add(estoque);
            }

            return estoques;
        }
    }
}
