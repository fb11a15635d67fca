/*
 * Builds the type-specific part of a Scanntech promotion form. A list of every TipoPromocao value
 * decides which concrete TipoPromocaoScanntechViewModel is held in Tipo, and validation,
 * pendencies and DTO write-back are passed on to that instance. Tipos is created and subscribed in
 * ProjectedAsViewModel, and Dispose unsubscribes from it.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Enum.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PromocaoDetalheScanntechViewModel : ViewModelDtoBase<PromocaoScanntechDto>
    {
        public PromocaoDetalheScanntechViewModel()
        {
        }

        public PromocaoDetalheScanntechViewModel(PromocaoScanntechDto dto)
            : base(dto)
        {
        }

        public TipoPromocaoScanntechViewModel Tipo
        {
            get => GetProperty(() => Tipo);
            set => SetProperty(() => Tipo, value);
        }

        public Lista<KeyValuePair<string, TipoPromocao>> Tipos { get; set; }

        public override void ProjectedAsViewModel()
        {
            // Fills the list with name/value pairs for each TipoPromocao member, then subscribes
            // so each later selection change rebuilds Tipo.
            Tipos = new Lista<KeyValuePair<string, TipoPromocao>>();
            Tipos.Adicionar(HelperEnum.ObterParDeValores<TipoPromocao>());
            Tipos.AlterouItemSelecionadoEvent += TiposOnAlterouItemSelecionadoEvent;

            // Selects the entry whose value matches the DTO's stored type by comparing underlying
            // integers. The handler is already attached, so any change event raised here reaches
            // CriarTipo.
            Tipos.Posicionar(x => (int)x.Value == (int)Dto.Tipo);

            // Only DescontoValor builds Tipo directly here. For other types, Tipo is set only when
            // the selection-change handler runs.
            if (Tipos.ItemSelecionado.Value == TipoPromocao.DescontoValor && Dto.Tipo == TipoPromocao.DescontoValor)
            {
                CriarTipo(Tipos.ItemSelecionado);
            }
        }

        private void TiposOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, TipoPromocao> keyValuePair)
        {
            CriarTipo(keyValuePair);
        }

        /// <summary>
        /// Maps the chosen type to its view model. DTOs with IsPromocaoApiScanntech set get the
        /// Scanntech variant and others get the plain one; for example, PrecoFixo on a non-API DTO
        /// yields PrecoFixoViewModel. A value that matches no case leaves Tipo unchanged. The cast
        /// gives both branches of each conditional a common type.
        /// </summary>
        private void CriarTipo(KeyValuePair<string, TipoPromocao> keyValuePair)
        {
            switch (keyValuePair.Value)
            {
                case TipoPromocao.LevaXPagaY:
                    Tipo = !Dto.IsPromocaoApiScanntech ? (TipoPromocaoScanntechViewModel)new LevaXPagaYViewModel(Dto) : new LevaXPagaYScanntechViewModel(Dto);
                    break;
                case TipoPromocao.OutroProdutoComDesconto:
                    Tipo = !Dto.IsPromocaoApiScanntech ? (TipoPromocaoScanntechViewModel)new OutroProdutoComDescontoViewModel(Dto) : new OutroProdutoComDescontoScanntechViewModel(Dto);
                    break;
                case TipoPromocao.OutroProdutoDeBrinde:
                    Tipo = !Dto.IsPromocaoApiScanntech ? (TipoPromocaoScanntechViewModel)new OutroProdutoDeBrindeViewModel(Dto) : new OutroProdutoDeBrindeScanntechViewModel(Dto);
                    break;
                case TipoPromocao.PrecoFixo:
                    Tipo = !Dto.IsPromocaoApiScanntech ? (TipoPromocaoScanntechViewModel)new PrecoFixoViewModel(Dto) : new PrecoFixoScanntechViewModel(Dto);
                    break;
                case TipoPromocao.DescontoPercentual:
                    Tipo = !Dto.IsPromocaoApiScanntech ? (TipoPromocaoScanntechViewModel)new DescontoPercentualViewModel(Dto) : new DescontoPercentualScanntechViewModel(Dto);
                    break;
                case TipoPromocao.DescontoValor:
                    Tipo = !Dto.IsPromocaoApiScanntech ? (TipoPromocaoScanntechViewModel)new DescontoValorViewModel(Dto) : new DescontoValorScanntechViewModel(Dto);
                    break;
            }
        }

        /// <summary>
        /// Promotions from the Scanntech API skip the type view model's write-back. Only other
        /// promotions copy their type fields into the DTO before the base update.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is PromocaoScanntechDto promocaoDto))
                return;

            if (!Dto.IsPromocaoApiScanntech)
            {
                Tipo.AtualizarDto(promocaoDto);
            }

            base.AtualizarDto(ref promocaoDto);
        }

        /// <summary>
        /// With no Tipo yet, Pendencies is null and the form counts as valid.
        /// </summary>
        public override string[] Pendencies => Tipo?.Pendencies;

        public override bool Valido => Tipo?.Valid ?? true;

        public override void Dispose()
        {
            base.Dispose();
            Tipos.AlterouItemSelecionadoEvent -= TiposOnAlterouItemSelecionadoEvent;
        }
    }
}
