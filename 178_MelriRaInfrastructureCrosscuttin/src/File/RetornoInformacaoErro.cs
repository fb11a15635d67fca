/*
 * Holds an error flag and a message text. Values come from the two-argument constructor or
 * fluently: Criar starts empty (IsErro false, Informacao null), and each Com method changes this
 * instance and returns it for chaining.
 */
namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class RetornoInformacaoErro
    {
        public bool IsErro { get; protected set; }
        public string Informacao { get;  protected set; }

        public RetornoInformacaoErro()
        { }


        public RetornoInformacaoErro(bool isErro, string informacao)
        {
            IsErro = isErro;
            Informacao = informacao;
        }


        public static RetornoInformacaoErro Criar()
        {
            return new RetornoInformacaoErro();
        }


        public RetornoInformacaoErro ComIsErro(bool isErro)
        {
            this.IsErro = isErro;
            return this;
        }


        public RetornoInformacaoErro ComInformacao(string informacao)
        {
            this.Informacao = informacao;
            return this;
        }


        /// <summary>
        /// Copies both values into a new object, so later Com calls on the builder leave the built
        /// result unchanged.
        /// </summary>
        public RetornoInformacaoErro Build()
        {
            return new RetornoInformacaoErro(this.IsErro, this.Informacao);
        }



    }
}
