/*
 * Selection setting for the default MDF-e loading municipality; it stores a reference and its
 * description through Selecao.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MunicipioCarregamentoPadraoMdfe : Selecao
    {
        /// <summary>
        /// Both reference arguments go to Selecao unchanged, together with the fixed setting
        /// description.
        /// </summary>
        public MunicipioCarregamentoPadraoMdfe(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Município carregamento padrão") { }

        public MunicipioCarregamentoPadraoMdfe()
        {
        }
    }
}
