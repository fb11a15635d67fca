/*
 * Builds a domain Objeto from an ObjetoConversao using a single ObjetoFactory. RetornarObjeto
 * applies the common fields first, then the vehicle fields when the input is an
 * ObjetoVeiculoConversao. Only after both steps does it call Criar, so any new setup step must
 * also run before creation.
 */
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Projections.CamposPersonalizados;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class ObjetoProjection
    {
        public static Objeto RetornarObjeto(this ObjetoConversao objetoConversao)
        {
            var objetoFactory = FluentFactory<ObjetoFactory>.Init();

            SetarObjeto(objetoFactory, objetoConversao);
            SetarObjetoVeiculo(objetoFactory, objetoConversao);

            return objetoFactory.Criar();
        }

        /// <summary>
        /// The cast to FactoryEntityBase&lt;ObjetoFactory&gt; reaches SetarAtivo on the base
        /// factory. PlacaSerial is stored as the serial, and custom fields are converted by the
        /// CamposPersonalizados MorfarCollection.
        /// </summary>
        private static void SetarObjeto(ObjetoFactory objetoFactory, ObjetoConversao objetoConversao)
        {
            ((FactoryEntityBase<ObjetoFactory>)objetoFactory).SetarAtivo(objetoConversao.Ativo)
                .SetarDescricao(objetoConversao.Descricao)
                .SetarSerial(objetoConversao.PlacaSerial)
                .SetarCampoPersonalizado(objetoConversao.CamposPersonalizados.MorfarCollection());
        }

        private static void SetarObjetoVeiculo(ObjetoFactory objetoFactory, ObjetoConversao objetoConversao)
        {
            // Non-vehicle inputs return here, leaving the factory with just the common fields. For
            // vehicles, PlacaSerial is also set as the plate, and TipoCombustivel is passed as its
            // int value.
            if (!(objetoConversao is ObjetoVeiculoConversao objetoVeiculo)) return;

            objetoFactory.SetarVeiculo(true)
                .SetarPlaca(objetoVeiculo.PlacaSerial)
                .SetarChassi(objetoVeiculo.Chassi)
                .SetarModelo(objetoVeiculo.Modelo)
                .SetarMarca(objetoVeiculo.Marca)
                .SetarRenavam(objetoVeiculo.Renavam)
                .SetarAnoFabricacao(objetoVeiculo.AnoFabricacao)
                .SetarCor(objetoVeiculo.Cor)
                .SetarTipoCombustivel((int)objetoVeiculo.TipoCombustivel);
        }
    }
}
