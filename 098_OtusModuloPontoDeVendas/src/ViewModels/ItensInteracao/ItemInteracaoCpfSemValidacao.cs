using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using XamlFilter.View;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Interaction item holding a Cpf value object that always reports itself valid, so the number
    /// never blocks the item.
    /// </summary>
    public class ItemInteracaoCpfSemValidacao : ItemInteracaoBase<ItemInteracaoCpfSemValidacao, Cpf>
    {
        #region Construtores

        public ItemInteracaoCpfSemValidacao()
        {
        }

        public ItemInteracaoCpfSemValidacao(string descricao, Cpf valor)
            : base(descricao, valor ?? new Cpf())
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
