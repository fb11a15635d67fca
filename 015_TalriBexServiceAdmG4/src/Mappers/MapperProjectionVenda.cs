/*
 * Fills already loaded sales with their child records. The constructor takes prebuilt lookups:
 * most are keyed by sale Id, note models by the Modelo string, and ECFs by the Origem number. Map
 * walks the sales and sets items, services, payments, NF-e download permissions, the NF-e record,
 * the note model and the ECF on each object in place. It returns nothing.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionVenda
    {
        private readonly ILookup<int, IteVendas> _itevendas;
        private readonly ILookup<int, IteServico> _iteservicos;
        private readonly ILookup<int, Vendas_FormasPag> _formasPagamento;
        private readonly ILookup<int, Vendas_Nfe> _vendasNfe;
        /// <summary>
        /// This is the only lookup keyed by a string, the sale's Modelo, rather than by an int.
        /// </summary>
        private readonly ILookup<string, ModNotas> _modeloNota;
        private readonly ILookup<int, Ecf> _ecfs;
        private readonly ILookup<int, Pessoas_Autorizadas_Xml_Nfe> _pessoasDownloadsNfe;

        public MapperProjectionVenda(ILookup<int, IteVendas> itevendas, ILookup<int, IteServico> iteservicos,
            ILookup<int, Vendas_FormasPag> formasPagamento, ILookup<int, Pessoas_Autorizadas_Xml_Nfe> pessoasDownloadsNfe,
            ILookup<int, Vendas_Nfe> vendasNfe, ILookup<string, ModNotas> modeloNota, ILookup<int, Ecf> ecfs)
        {
            _itevendas = itevendas;
            _iteservicos = iteservicos;
            _formasPagamento = formasPagamento;
            _pessoasDownloadsNfe = pessoasDownloadsNfe;
            _vendasNfe = vendasNfe;
            _modeloNota = modeloNota;
            _ecfs = ecfs;
        }

        /// <summary>
        /// A key missing from a lookup yields an empty group, so a sale with no children gets empty
        /// lists and null single references.
        /// </summary>
        public void Map(IEnumerable<Vendas> vendas)
        {
            foreach (var venda in vendas)
            {
                // A child is attached only when Id, Modelo, Serie, SubSerie and Origem all match,
                // so a row sharing the Id but with another model or series is left out.
                venda.ItensProdutos = _itevendas[venda.Id].Where(i => i.Modelo == venda.Modelo && i.Serie == venda.Serie && i.SubSerie == venda.SubSerie && i.Origem == venda.Origem).ToList();
                venda.ItensServicos = _iteservicos[venda.Id].Where(i => i.Modelo == venda.Modelo && i.Serie == venda.Serie && i.SubSerie == venda.SubSerie && i.Origem == venda.Origem).ToList();
                venda.FormasPagamento = _formasPagamento[venda.Id].Where(i => i.Modelo == venda.Modelo && i.Serie == venda.Serie && i.SubSerie == venda.SubSerie && i.Origem == venda.Origem).ToList();
                // Origem is not compared here, so download permissions match on Id, Modelo, Serie
                // and SubSerie only.
                venda.PessoasDownloadsNfe = _pessoasDownloadsNfe[venda.Id].Where(i => i.Modelo == venda.Modelo && i.Serie == venda.Serie && i.SubSerie == venda.SubSerie).ToList();
                // At most one NF-e record is attached: the first match in lookup order, or null
                // when none matches.
                venda.Nfe = _vendasNfe[venda.Id].FirstOrDefault(i => i.Modelo == venda.Modelo && i.Serie == venda.Serie && i.SubSerie == venda.SubSerie && i.Origem == venda.Origem);
                venda.ModeloNota = _modeloNota[venda.Modelo].FirstOrDefault();
                // Origem is converted with ToInt to key the ECF lookup, and the first ECF under
                // that number is used.
                venda.Ecf = _ecfs[venda.Origem.ToInt()].FirstOrDefault();
            }
        }
    }
}
