/*
 * Interaction item holding a Cnpj value object that always reports itself valid, so the number
 * never blocks the item.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using XamlFilter.View;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoCnpjSemValidacao : ItemInteracaoBase<ItemInteracaoCnpjSemValidacao, Cnpj>
    {
        #region Construtores

        public ItemInteracaoCnpjSemValidacao()
        {
        }

        public ItemInteracaoCnpjSemValidacao(string descricao, Cnpj valor)
            : base(descricao, valor ?? new Cnpj())
        {
        }

        #endregion

        #region Metodos Logicos

        public override void Limpar()
        {
            Valor.Limpar();
        }

        public override bool Valid
        {
            get { return true; }
        }

        #endregion
    }
}
