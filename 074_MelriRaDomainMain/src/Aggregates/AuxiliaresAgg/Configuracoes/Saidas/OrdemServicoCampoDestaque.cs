/*
 * Holds one selection setting on the Selecao base, storing a reference and its description
 * together with a fixed label, or falling back to the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class OrdemServicoCampoDestaque : Selecao
    {
        /// <summary>
        /// Both strings go straight to the base unchanged, paired with the label as a third
        /// argument.
        /// </summary>
        public OrdemServicoCampoDestaque(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Campo personalizado para destaque no módulo Ordem de Serviço")
        {
        }

        public OrdemServicoCampoDestaque()
        {
            SetValorPadrao(this);
        }
    }
}
