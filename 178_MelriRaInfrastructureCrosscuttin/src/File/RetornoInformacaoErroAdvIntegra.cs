/*
 * Carries an error flag and a message, set through fluent Com methods that change and return the
 * same instance. Build then copies both values into a separate object.
 */
namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class RetornoInformacaoErroAdvIntegra
    {
        public static RetornoInformacaoErroAdvIntegra Criar()
        {
            return new RetornoInformacaoErroAdvIntegra();
        }

        public RetornoInformacaoErroAdvIntegra ComIsErro(bool isErro)
        {
            IsErro = isErro;
            return this;
        }

        public RetornoInformacaoErroAdvIntegra ComInformacao(string informacao)
        {
            Informacao = informacao;
            return this;
        }

        /// <summary>
        /// Later Com calls on the builder do not affect the object Build returned.
        /// </summary>
        public RetornoInformacaoErroAdvIntegra Build()
        {
            return new RetornoInformacaoErroAdvIntegra(IsErro, Informacao);
        }

        public bool IsErro { get; protected set; }
        public string Informacao { get; protected set; }

        /// <summary>
        /// Starts with IsErro false and Informacao null until a Com method sets them.
        /// </summary>
        public RetornoInformacaoErroAdvIntegra()
        {
        }

        public RetornoInformacaoErroAdvIntegra(bool isErro, string informacao)
        {
            Informacao = informacao;
            IsErro = isErro;
        }
    }
}
