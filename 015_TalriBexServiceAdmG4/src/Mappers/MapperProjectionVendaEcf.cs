/*
 * Fills ECF sales with their child records, changing each object in place. Product items, service
 * items and payments come from lookups keyed by sale Id. Each is filtered on Modelo, Serie,
 * SubSerie and Origem, so rows that share the Id but belong to another document are skipped. The
 * ECF comes from a lookup keyed by the integer value of Origem.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionVendaEcf
    {
        private readonly ILookup<int, Itevendas_Ecf> _itevendasecf;
        private readonly ILookup<int, IteServico_Ecf> _iteservicosecf;
        /// <summary>
        /// Uses the same Vendas_FormasPag payment type as the regular sale mapper.
        /// </summary>
        private readonly ILookup<int, Vendas_FormasPag> _formasPagamento;
        private readonly ILookup<int, Ecf> _ecfs;

        public MapperProjectionVendaEcf(ILookup<int, Itevendas_Ecf> itevendasecf,  ILookup<int, IteServico_Ecf> iteservicosecf,
            ILookup<int, Vendas_FormasPag> formasPagamento, ILookup<int, Ecf> ecfs)
        {
            _itevendasecf = itevendasecf;
            _iteservicosecf = iteservicosecf;
            _formasPagamento = formasPagamento;
            _ecfs = ecfs;
        }

        public void Map(IEnumerable<Vendas_Ecf> vendasEcf)
        {
            foreach (var vendaEcf in vendasEcf)
            {
                vendaEcf.ItensProdutos = _itevendasecf[vendaEcf.Id].Where(i => i.Modelo == vendaEcf.Modelo && i.Serie == vendaEcf.Serie && i.SubSerie == vendaEcf.SubSerie && i.Origem == vendaEcf.Origem).ToList();
                vendaEcf.ItensServicos = _iteservicosecf[vendaEcf.Id].Where(i => i.Modelo == vendaEcf.Modelo && i.Serie == vendaEcf.Serie && i.SubSerie == vendaEcf.SubSerie && i.Origem == vendaEcf.Origem).ToList();
                vendaEcf.FormasPagamento = _formasPagamento[vendaEcf.Id].Where(i => i.Modelo == vendaEcf.Modelo && i.Serie == vendaEcf.Serie && i.SubSerie == vendaEcf.SubSerie && i.Origem == vendaEcf.Origem).ToList();
                // If no ECF exists under the converted Origem, FirstOrDefault leaves Ecf null.
                vendaEcf.Ecf = _ecfs[vendaEcf.Origem.ToInt()].FirstOrDefault();
            }
        }
    }
}
