/*
 * Holds four flags that pick which price figures a percentage change applies to (sale, cost, last
 * purchase, average cost), plus a null variant whose flags always read false. The KnownType
 * attribute lets a data-contract serializer accept the null variant wherever the base type is
 * declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(AlteracaoPercentualDtoNull))]
    public class AlteracaoPercentualDto
    {
        public virtual bool Venda { get; set; }

        public virtual bool Custo { get; set; }

        public virtual bool UltimaCompra { get; set; }

        public virtual bool CustoMedio { get; set; }
    }

    public class AlteracaoPercentualDtoNull : AlteracaoPercentualDto
    {
        /// <summary>
        /// Only the getter is overridden, so a set still runs the base setter, but every read
        /// returns false.
        /// </summary>
        public override bool Custo => false;

        public override bool Venda => false;

        public override bool UltimaCompra => false;

        public override bool CustoMedio => false;
    }
}
