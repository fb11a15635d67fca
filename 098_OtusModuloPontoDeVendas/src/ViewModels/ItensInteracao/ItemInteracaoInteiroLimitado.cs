/*
 * Interaction item for a long value entered with a bounded number of digits. Tamanho holds the
 * digit limit, and Mascara turns it into an input mask.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoInteiroLimitado : ItemInteracaoBase<ItemInteracaoInteiroLimitado, long>
    {
        public ItemInteracaoInteiroLimitado()
        {
        }

        /// <summary>
        /// Unless stated otherwise, the limit is 13 digits.
        /// </summary>
        public ItemInteracaoInteiroLimitado(string descricao, long valor, int valorMaximo = 13)
            : base(descricao, valor)
        {
            Tamanho = valorMaximo;
        }

        public override void Limpar() => Valor = 0;

        public int Tamanho { get; protected set; }

        public string Mascara
        {
            // The doubled braces are escapes. With Tamanho 13 the mask is \d{1,13}, which allows
            // one to thirteen digits.
            get { return $@"\d{{1,{Tamanho}}}"; }
        }

        public ItemInteracaoInteiroLimitado ComTamanhoMaximo(int valorMaximo)
        {
            Tamanho = valorMaximo;
            return this;
        }

        /// <summary>
        /// Build keeps the digit limit, so the new item has the same mask.
        /// </summary>
        public override ItemInteracaoInteiroLimitado Build()
        {
            return new ItemInteracaoInteiroLimitado(Descricao, Valor, Tamanho);
        }
    }
}
