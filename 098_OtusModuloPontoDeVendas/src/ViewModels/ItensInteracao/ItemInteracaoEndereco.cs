/*
 * Interaction item holding an Endereco together with an Expandido flag, set through the
 * constructor or ComExpandido. Build copies the description, address and flag into a new item.
 * Limpar is empty, so clearing leaves the address as it was.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using XamlFilter.View;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoEndereco : ItemInteracaoBase<ItemInteracaoEndereco, Endereco>
    {
        #region Propriedades

        /// <summary>
        /// Only stored here and carried over by Build; nothing in this class reads it.
        /// </summary>
        public bool Expandido { get; set; }

        #endregion

        #region Construtores

        public ItemInteracaoEndereco() { }

        public ItemInteracaoEndereco(string descricao, Endereco valor, bool expandido) : base(descricao, valor)
        {
            Expandido = expandido;
        }

        #endregion

        #region Fluents

        public ItemInteracaoEndereco ComExpandido(bool expandido)
        {
            Expandido = expandido;
            return this;
        }

        #endregion

        #region Metodos Logicos

        public override ItemInteracaoEndereco Build() => new ItemInteracaoEndereco(Descricao, Valor, Expandido);

        public override void Limpar()
        {
        }

        #endregion
    }
}
