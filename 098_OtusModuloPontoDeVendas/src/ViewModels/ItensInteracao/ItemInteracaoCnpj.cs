/*
 * Interaction item holding a Cnpj value.
 */
using Otus.Modulo.PontoDeVendas.Views.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoCnpj : ItemInteracaoBase<ItemInteracaoCnpj, Cnpj>
    {
        public ItemInteracaoCnpj()
        {
        }

        /// <summary>
        /// A null Cnpj is swapped for a new instance, so items made here, including through Build,
        /// always hold something Limpar can clear.
        /// </summary>
        public ItemInteracaoCnpj(string descricao, Cnpj valor) : base(descricao, valor ?? new Cnpj())
        {
        }

        public override void Limpar()
        {
            Valor.Limpar();
        }
    }
}
