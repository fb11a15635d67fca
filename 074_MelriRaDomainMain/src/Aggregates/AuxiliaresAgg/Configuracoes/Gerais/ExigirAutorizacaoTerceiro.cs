/*
 * Holds one on/off setting on the Boleano base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class ExigirAutorizacaoTerceiro : Boleano
    {
        /// <summary>
        /// The flag goes to the base together with the fixed text that describes requiring
        /// third-party authorization for access permissions.
        /// </summary>
        public ExigirAutorizacaoTerceiro(bool valor)
            : base(valor, "Exigir autorização de terceiro nas permissões de acesso")
        {
        }

        public ExigirAutorizacaoTerceiro()
            : base()
        {
        }
    }
}
