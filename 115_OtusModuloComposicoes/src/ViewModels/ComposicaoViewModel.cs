/*
 * View model for maintaining one composition. The user picks a maintenance type in TipoManutencao
 * (Montagem and Desmontagem are among its items), and the selected item's view model computes the
 * quantity change applied to the stock figures. ProjectedAsViewModel must run before the commands,
 * validation or Dispose, because it creates TipoManutencao and seeds the quantities. AtualizarDto
 * writes the screen state back into the DTO.
 */
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Composicoes.Reports;
using Otus.Modulo.Composicoes.ViewModels.Tipos;
using System;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Composicoes.ViewModels
{
    public class ComposicaoViewModel : ViewModelAtivoBase<ComposicaoMontagemDto>, IViewModelPrincipal
    {
        private System.IDisposable _subscribe;
        public ComposicaoViewModel()
        {

        }
		
		public ComposicaoViewModel(ComposicaoMontagemDto dto) : base(dto)
        {
            GerarComposicaoCommand = new DelegateCommand(GerarComposicao, PodeGerarComposicao);
            ImprimirOrdemMontagemCommand = new DelegateCommand(ImprimirOrdemMontagem, PodeImprimirOrdemMontagem);
        }

        private void GerarComposicao()
        {
            // The assembled quantity is current stock plus the computed change; for example, stock
            // 10 and a change of 4 give 14.
            QuantidadeAlterada = TipoManutencao.ItemSelecionado.ViewModel.Processar(Dto);
            QuantidadeMontada = Dto.Composicao.ProdutoEmpresa.Estoque.Quantidade + QuantidadeAlterada;
            // The warning appears only when a maximum above zero is set, the new quantity reaches
            // it, and the configuration asks for alerts; it does not stop the operation.
            if (QuantidadeMontada >= Dto.Composicao.ProdutoEmpresa.Estoque.QuantidadeMaxima && Dto.Composicao.ProdutoEmpresa.Estoque.QuantidadeMaxima > 0 && DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor)
            {
                DialogoFactory.MostrarDialogoConfirma("Quantidade máxima em estoque atingida.");
            }
            // Both figures are derived from the DTO and not from the current properties, so
            // repeated runs do not accumulate: an available 20 and a change of 4 give 16 each
            // time.
            QuantidadeDisponivelParaMontar = Dto.QuantidadeDisponivelParaMontar - QuantidadeAlterada;
        }

        private bool PodeGerarComposicao()
        {
            // With no combo or no selection, neither this command nor printing can run.
            if (TipoManutencao.IsNull() || !TipoManutencao.PossuiItemSelecionado)
                return false;
            decimal quantidadeMontada = QuantidadeMontada;
            TipoManutencao.ItemSelecionado.ViewModelLote.ToDo<LoteListaViewModel>((upper) =>
            {
                quantidadeMontada = upper.ObterQuantidadeMontadaLoteSelecionado();
            });

            return TipoManutencao.ItemSelecionado.ViewModel.ConsegueProcessar(QuantidadeDisponivelParaMontar, quantidadeMontada);
        }

        private void ImprimirOrdemMontagem()
        {
            var quantidadeAImprimir = TipoManutencao.ItemSelecionado.ViewModel.QuantidadeAAlterar;
            
            var cm = new MontagemComposicao();
            cm.SetarQuantidade(quantidadeAImprimir);

            // The selected type's data is copied into Dto first, so the report reflects it.
            TipoManutencao.ItemSelecionado.PreencherDto(Dto);
            cm.SetarComposicao(Dto);

            cm.Processar().ShowPreviewDialog();
        }

        private bool PodeImprimirOrdemMontagem()
        {
            if (TipoManutencao.IsNull() || !TipoManutencao.PossuiItemSelecionado)
                return false;
            // Printing also needs a Montagem selection, the same quantity check as generating, and
            // PodeExecutarFuncao to accept Administrador or AdministradorIndustria.
            return TipoManutencao.ItemSelecionado.Is<Montagem>() && PodeGerarComposicao() && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));
        }
        
        public TipoManutencaoComboBox TipoManutencao 
        {
            get { return GetProperty(() => TipoManutencao); }
            set { SetProperty(() => TipoManutencao, value); }
        }

        public bool AtualizarPrecoCusto
        {
            get { return GetProperty(() => AtualizarPrecoCusto); }
            set { SetProperty(() => AtualizarPrecoCusto, value); }
        }

        public decimal QuantidadeMontada
        {
            get { return GetProperty(() => QuantidadeMontada); }
            set { SetProperty(() => QuantidadeMontada, value); }
        }

        public decimal QuantidadeAlterada
        {
            get { return GetProperty(() => QuantidadeAlterada); }
            set { SetProperty(() => QuantidadeAlterada, value); }
        }

        public decimal QuantidadeDisponivelParaMontar
        {
            get { return GetProperty(() => QuantidadeDisponivelParaMontar); }
            set { SetProperty(() => QuantidadeDisponivelParaMontar, value); }
        }

        public ICommand GerarComposicaoCommand { get; set; }
        public ICommand ImprimirOrdemMontagemCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            TipoManutencao = new TipoManutencaoComboBox(Dto);

            _subscribe = TipoManutencao.WhenAlterouItemSelecionado.Subscribe((x) =>
            {
                // On a type change, Desmontagem is prefilled with the current assembled quantity
                // and every other type starts at zero; the quantities are then reset from the DTO.
                x.ViewModel.QuantidadeAAlterar = x.Is<Desmontagem>() ? QuantidadeMontada : 0;
                IniciarQuantidades();
            });
            IniciarQuantidades();
            AtualizarPrecoCusto = true;
        }

        private void IniciarQuantidades()
        {
            QuantidadeMontada = Dto.Composicao.ProdutoEmpresa.Estoque.Quantidade;
            QuantidadeDisponivelParaMontar = Dto.QuantidadeDisponivelParaMontar;
            QuantidadeAlterada = 0;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type is left untouched; otherwise the selected item fills in the
            // remaining fields.
            var dtoToClass = (dto as ComposicaoMontagemDto);
            if (dtoToClass.IsNull())
                return;
            dtoToClass.AtualizarPreco = AtualizarPrecoCusto;
            dtoToClass.Quantidade = QuantidadeAlterada;
            TipoManutencao.ItemSelecionado.PreencherDto(dtoToClass);
            base.AtualizarDto(ref dtoToClass);
        }

        public IFormulario CriarFormulario()
        {
            return new ComposicaoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Montagem de composições";
        }

        public string ToTituloFicha()
        {
            return "Manutenção de composição";
        }

        /// <summary>
        /// Because QuantidadeAlterada is reset to 0 on projection and on each type change, Valid
        /// stays false until GerarComposicao has produced a change.
        /// </summary>
        public override bool Valid => TipoManutencao.IsNotNull() && TipoManutencao.Valido && QuantidadeAlterada != 0;

        public override bool Valido
        {
            get
            {
                if (!base.Valido)
                    return false;
                // A selected item with no lot view model counts as valid.
                return TipoManutencao.ItemSelecionado.ViewModelLote?.Valido ?? true;
            }
        }

        public override void Dispose()
        {
            _subscribe.Dispose();
            TipoManutencao.Dispose();
            base.Dispose();
        }
    }
}
