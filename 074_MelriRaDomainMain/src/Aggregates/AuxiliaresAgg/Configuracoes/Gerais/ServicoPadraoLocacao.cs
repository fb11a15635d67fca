/*
 * Holds one selection setting on the Selecao base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class ServicoPadraoLocacao : Selecao
    {
        /// <summary>
        /// The reference and description are passed on in order, with "Serviço padrão" as the third
        /// argument.
        /// </summary>
        public ServicoPadraoLocacao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Serviço padrão")
        {
        }

        public ServicoPadraoLocacao()
            : base()
        {
        }
    }
}
