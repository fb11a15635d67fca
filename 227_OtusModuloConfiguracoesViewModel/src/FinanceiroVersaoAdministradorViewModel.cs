/*
 * Adds maintenance-contract options to the manager-level financial settings. These are the
 * contract movement sequence and flags for adding a contract note to the NFS-e, for emailing after
 * automatic contract billing, and for asking where to bill a contract. ProjectedAsViewModel builds
 * them from the loaded Financeiro section and then calls the base. AtualizarDto writes them into a
 * ConfiguracaoDto and then calls the base. Both methods check
 * DadosSistema.PodeEmitirNotaManualRetaguarda, so the billing-location flag is created and saved
 * only while that flag is set.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.ConfiguracoesReceitaPis;
using MelriRa.Application.Main.Dto.Auxiliares.ConfiguracoesReceitaCofins;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Application.Main.Dto.Auxiliares.IntegracoesFinanceiro;
using MelriRa.Application.Main.Dto.Auxiliares.Bancos;
using MelriRa.Application.Main.Dto.Filtros.Financas;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.Validacoes;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class FinanceiroVersaoAdministradorViewModel : FinanceiroVersaoGerencialViewModel
    {
        #region Construtores

        public FinanceiroVersaoAdministradorViewModel(ConfiguracaoDto dto, ConfiguracaoClient configuracaoClientDto)
            : base(dto, configuracaoClientDto)
        {
        }

        #endregion

        #region Propriedades
        public SelecaoViewModel<SequenciaMovimentacaoDto> SequenciaContrato
        {
            get { return GetProperty(() => SequenciaContrato); }
            set { SetProperty(() => SequenciaContrato, value); }
        }
        
        public BoleanoViewModel AdicionarObservacaoContratoNfse
        {
            get { return GetProperty(() => AdicionarObservacaoContratoNfse); }
            set { SetProperty(() => AdicionarObservacaoContratoNfse, value); }
        }
        
        public BoleanoViewModel SolicitarOndeFaturarContrato
        {
            get { return GetProperty(() => SolicitarOndeFaturarContrato); }
            set { SetProperty(() => SolicitarOndeFaturarContrato, value); }
        }
        
        public BoleanoViewModel EnviarEmailAutomaticoFaturamentoAutomaticoContrato
        {
            get { return GetProperty(() => EnviarEmailAutomaticoFaturamentoAutomaticoContrato); }
            set { SetProperty(() => EnviarEmailAutomaticoFaturamentoAutomaticoContrato, value); }
        }
        #endregion
        #region Override methods/properties

        public override void ProjectedAsViewModel()
        {
            this.SequenciaContrato = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Financeiro.SequenciaContrato, "SequenciaMovimentacaoListaView");
            // The parameter limits the sequence list to maintenance-contract sequences.
            this.SequenciaContrato.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.ContratoManutencao);

            AdicionarObservacaoContratoNfse = new BoleanoViewModel(Dto.Financeiro.AdicionarObservacaoContratoNfse);            
            
            EnviarEmailAutomaticoFaturamentoAutomaticoContrato = new BoleanoViewModel(Dto.Financeiro.EnviarEmailAutomaticoFaturamentoAutomaticoContrato);

            if (DadosSistema.PodeEmitirNotaManualRetaguarda)
            {
                // When the flag is false, this method leaves the property unassigned.
                SolicitarOndeFaturarContrato = new BoleanoViewModel(Dto.Financeiro.SolicitarOndeFaturarContrato);
            }
            
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var config = dto as ConfiguracaoDto;
            if (HelperObject.IsNull(config))
            {
                return;
            }
            
            // Falls back to the sequence already in the view model's own Dto when the selection
            // was never built or holds no item, so saving before projection keeps the loaded
            // value.
            config.Financeiro.SequenciaContrato = this.SequenciaContrato?.Dto ?? Dto.Financeiro.SequenciaContrato;

            // Unlike the sequence, these two flags are read without a null check, so
            // ProjectedAsViewModel must have run.
            config.Financeiro.AdicionarObservacaoContratoNfse= this.AdicionarObservacaoContratoNfse.Dto;

            config.Financeiro.EnviarEmailAutomaticoFaturamentoAutomaticoContrato = this.EnviarEmailAutomaticoFaturamentoAutomaticoContrato.Dto;

            // With the flag false, config keeps whatever SolicitarOndeFaturarContrato value it
            // already had.
            if (DadosSistema.PodeEmitirNotaManualRetaguarda)
            {
                config.Financeiro.SolicitarOndeFaturarContrato = this.SolicitarOndeFaturarContrato.Dto;
            }

            // Contract fields are written before the base runs, the same order as in
            // ProjectedAsViewModel.
            base.AtualizarDto(ref config);
        }
        #endregion Override methods/properties
    }
}
