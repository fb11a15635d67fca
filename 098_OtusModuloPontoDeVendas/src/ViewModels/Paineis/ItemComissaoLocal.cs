/*
 * Holds one seller's commission percentage and items, and computes the commission value on each
 * read from the chosen calculation base.
 */
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class ItemComissaoLocal
    {
        public ItemComissaoLocal(ObjectId idVendedor, string nomeVendedor, decimal percentualComissao, BaseCalculoComissao baseCalculoComissao, IEnumerable<ItemDocumentoFiscal> itens)
        {
            IdVendedor = idVendedor;
            NomeVendedor = nomeVendedor;
            PercentualComissao = percentualComissao;
            BaseCalculoComissao = baseCalculoComissao;
            Itens = itens;
        }

        public BaseCalculoComissao BaseCalculoComissao { get; protected set; }

        public IEnumerable<ItemDocumentoFiscal> Itens { get; protected set; }

        public ObjectId IdVendedor { get; protected set; }

        public string NomeVendedor { get; protected set; }

        public decimal PercentualComissao { get; protected set; }

        public decimal ValorComissao
        {
            get
            {
                return ObterBaseCalculosComissao();
            }
        }

        /// <summary>
        /// Only active items count, and each item's commission is rounded to two places before the
        /// sum. Example: 5% of an item Total of 19.99 is 0.9995, which rounds to 1.00, and two such
        /// items give 2.00. A base outside the three handled cases yields 0.
        /// </summary>
        private decimal ObterBaseCalculosComissao()
        {
            decimal retorno = 0;
            switch (BaseCalculoComissao)
            {
                case BaseCalculoComissao.TotalBruto:
                    return Itens.Where(x => x.Ativo).Sum(itemDocumentoFiscal => HelperDecimal.ArredondarParaDuasCasasDecimais((itemDocumentoFiscal.TotalBruto * (PercentualComissao / 100))));
                case BaseCalculoComissao.Total:
                    return Itens.Where(x => x.Ativo).Sum(itemDocumentoFiscal => HelperDecimal.ArredondarParaDuasCasasDecimais((itemDocumentoFiscal.Total * (PercentualComissao / 100))));
                case BaseCalculoComissao.TotalLiquido:
                    return Itens.Where(x => x.Ativo).Sum(itemDocumentoFiscal => HelperDecimal.ArredondarParaDuasCasasDecimais((itemDocumentoFiscal.TotalLiquido * (PercentualComissao / 100))));
            }
            return retorno;
        }
    }
}
