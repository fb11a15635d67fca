/*
 * Links the point-of-sale cost-centre setting to a selection view model that opens
 * "CentroCustoListaView". ProjectedAsViewModel copies the stored reference and description into
 * the selector. RetornarConfiguracaoCentroCustoPontoDeVenda builds a new configuration from
 * whatever the selector holds, and AtualizarDto stores it on the client configuration.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class CentroCustoPontoDeVendaViewModel : ViewModelDtoBase<ConfiguracaoCentroCustoLocal>
    {
        #region Construtor

        public CentroCustoPontoDeVendaViewModel(ConfiguracaoCentroCustoLocal configuracaoCentroCustoLocal) : base(configuracaoCentroCustoLocal)
        {
            var selecaoDto = new SelecaoDto { Titulo = "Centro de custo" };
            CentroCusto = new SelecaoCentroCustoViewModel(selecaoDto, "CentroCustoListaView");
        }

        #endregion Construtor

        #region Propriedades

        public SelecaoCentroCustoViewModel CentroCusto { get; protected set; }

        #endregion Propriedades

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            // Without a stored configuration the selector keeps its empty initial state.
            if (Dto is null)
                return;

            CentroCusto.Referencia = Dto.CentroCustoReferencia;
            CentroCusto.DescricaoReferencia = Dto.CentroCustoDescricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoTemp = dto as MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto;
            // A dto that is not a ConfiguracaoDto is ignored.
            dtoTemp?.ConfiguracaoClient.SetarCentroCustoPontoDeVenda(RetornarConfiguracaoCentroCustoPontoDeVenda());
        }

        /// <summary>
        /// Always builds a new object from the selector's current reference and description, even
        /// if nothing was chosen.
        /// </summary>
        public ConfiguracaoCentroCustoLocal RetornarConfiguracaoCentroCustoPontoDeVenda()
        {
            return ConfiguracaoCentroCustoLocal.Criar()
                .ComCentroCustoReferencia(CentroCusto.Referencia)
                .ComCentroCustoDescricao(CentroCusto.DescricaoReferencia);
        }

        #endregion Métodos
    }
}
