/*
 * Combo box setting chosen at server level that turns its selected number into an environment
 * value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Utils.ExtensionMethods;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class TipoAmbiente : ComboBox
    {
        /// <summary>
        /// The enum is fully qualified because, inside this class, the bare name TipoAmbiente
        /// refers to the class itself. After the int cast, only 2 yields taHomologacao; any other
        /// number, for example 1, yields taProducao.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoAmbiente Tipo => (int)Valor == 2 ? MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoAmbiente.taHomologacao : MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoAmbiente.taProducao;

        public TipoAmbiente()
        {
            Autenticidade = AutenticidadeConfiguracao.ByServidor;
        }
    }
}
