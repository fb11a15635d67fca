/*
 * Edits which chart of accounts the point of sale uses. On load, the stored reference and
 * description are copied into a selection view model. On save, a new ConfiguracaoPlanoContaLocal
 * is built from that selection and set on the client configuration.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class PlanoContaPontoDeVendaViewModel : ViewModelDtoBase<ConfiguracaoPlanoContaLocal>
    {
        public PlanoContaPontoDeVendaViewModel(ConfiguracaoPlanoContaLocal configuracaoPlanoContaLocal) : base(configuracaoPlanoContaLocal)
        {
            var planoContaDto = new SelecaoDto { Titulo = "Plano de contas" };
            PlanoConta = new SelecaoPlanoContaViewModel(planoContaDto, "PlanoContaListaView");
        }

        public SelecaoPlanoContaViewModel PlanoConta { get; protected set; }

        public override void ProjectedAsViewModel()
        {
            // With no stored DTO the selection keeps its initial state.
            if (Dto == null)
                return;

            PlanoConta.Referencia = Dto.PlanoContaReferencia;
            PlanoConta.DescricaoReferencia = Dto.PlanoContaDescricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            ((dynamic)dto as ConfiguracaoDto)?.ConfiguracaoClient.SetarPlanoContaPontoDeVenda(RetornarConfiguracaoPlanoContaPontoDeVenda());
        }

        public ConfiguracaoPlanoContaLocal RetornarConfiguracaoPlanoContaPontoDeVenda()
        {
            // A new object is built on each call from the current selection, not from Dto, so
            // edits made in the view are what get saved.
            return ConfiguracaoPlanoContaLocal.Criar()
                                              .ComPlanoContaReferencia(PlanoConta.Referencia)
                                              .ComPlanoContaDescricao(PlanoConta.DescricaoReferencia);
        }
    }
}
