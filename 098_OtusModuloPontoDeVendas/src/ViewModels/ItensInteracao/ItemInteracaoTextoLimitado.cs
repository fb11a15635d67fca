/*
 * Text interaction item that carries a maximum character count alongside its string value.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa um item de interação com textbox com limite de caracteres
    /// </summary>
    public class ItemInteracaoTextoLimitado : ItemInteracaoBase<ItemInteracaoTextoLimitado, string>
    {
        public ItemInteracaoTextoLimitado()
        {
        }

        /// <summary>
        /// Without a limit argument the maximum is int.MaxValue, leaving length effectively
        /// unbounded.
        /// </summary>
        public ItemInteracaoTextoLimitado(string descricao, string valor, int limiteCaracteres = int.MaxValue) : base(descricao, valor)
        {
            LimiteCaracteres = limiteCaracteres;
        }

        /// <summary>
        /// Quantidade máxima de caracteres permitido
        /// </summary>
        public int LimiteCaracteres { get; protected set; }

        /// <summary>
        /// Fluent setter meant for use between Criar and Build.
        /// </summary>
        public ItemInteracaoTextoLimitado ComLimiteCaracteres(int limiteCaracteres)
        {
            LimiteCaracteres = limiteCaracteres;
            return this;
        }

        public override void Limpar()
        {
            Valor = string.Empty;
        }

        public override ItemInteracaoTextoLimitado Build()
        {
            // Overridden so the limit reaches the built item; the base Build passes only
            // description and value.
            return new ItemInteracaoTextoLimitado(Descricao, Valor, LimiteCaracteres);
        }
    }
}
