/*
 * Holds stock as serial items, where only items with a positive quantity count toward the listed
 * serials and the total. Copies made by Criar keep only the serial items, reset both limits to
 * zero and keep the same Id.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public class EstoqueSerial : EstoqueBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EstoqueSerial(decimal quantidadeMaxima, decimal quantidadeMinima, IEnumerable<ItemEstoqueSerial> seriais = null, ObjectId id = new ObjectId())
            : base(quantidadeMaxima, quantidadeMinima, seriais, id)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EstoqueSerial()
        {
        }

        public virtual IEnumerable<ItemEstoqueSerial> Seriais
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Lista.OfType<ItemEstoqueSerial>().Where(x => x.Quantidade > 0); }
        }

        public override decimal Quantidade
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Lista.OfType<ItemEstoqueSerial>().Where(x => x.Quantidade > 0).Sum(x => x.Quantidade); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Estoque Criar<T>(T itemEstoque)
        {
            var itensSeriais = itemEstoque as IEnumerable<IItemEstoque> ?? Enumerable.Empty<IItemEstoque>();
            // Items of other kinds are dropped, so a mixed list yields a stock of just its serial
            // items.
            return new EstoqueSerial(0, 0, itensSeriais.OfType<ItemEstoqueSerial>(), Id);
        }

        public override bool PodeAdicionarEstoqueInicial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each quantity must also pass IsExactlyObject<EstoqueQuantidade>; with no
                // quantities All is true, so only the base rule decides.
                return base.PodeAdicionarEstoqueInicial && Quantidades.All(quantidade => quantidade.IsExactlyObject<EstoqueQuantidade>());
            }
        }

        public override string InformacaoEstoqueVendido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike Seriais, every serial item is listed whatever its quantity, and each part
                // ends with "; ", so serials a and b give "Seriais: a; b; " and none gives
                // "Seriais: ".
                return Lista.OfType<ItemEstoqueSerial>().Select(x => x.ObterInformacoesAdicionaisProduto())
                    .Aggregate("Seriais: ", (current, s) => current + s + "; ");
            }
        }
    }
}
