/*
 * Edits the cargo section of a CT-e: the predominant product, the cargo and insured values,
 * another cargo characteristic, and a list of quantity entries. ProjectedAsViewModel loads the DTO
 * values, fills both enum pick lists and wraps the DTO's quantities in a Lista. That Lista raises
 * AlterouEvent, which keeps TemItens in step with its contents. The entry fields Quantidade,
 * TipoMedida and Valor feed AdicionarCommand, which appends an entry and clears them.
 * RemoverCommand takes the entry passed as its parameter. AtualizarDto copies everything back, and
 * Dispose detaches the event before disposing the lists.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class CargaViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        public CargaViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
            // The second argument is the can-execute check. Adding stays disabled until
            // PodeAdicionar's conditions hold, and removing needs a QuantidadeCargaDto parameter.
            AdicionarCommand = new global::DevExpress.Mvvm.DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new global::DevExpress.Mvvm.DelegateCommand<object>(Remover, PodeRemover);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Produto predominante' é obrigatório.")]
        public String ProdutoPredominante
        {
            get { return GetProperty(() => ProdutoPredominante); }
            set { SetProperty(() => ProdutoPredominante, value); }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = @"O campo 'Valor da carga' é obrigatório.")]
        public decimal ValorCarga
        {
            get { return GetProperty(() => ValorCarga); }
            set { SetProperty(() => ValorCarga, value); }
        }

        public decimal ValorAverbacao
        {
            get { return GetProperty(() => ValorAverbacao); }
            set { SetProperty(() => ValorAverbacao, value); }
        }

        public global::MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, OutraCaracteristicaCarga>> OutrasCaracteristicasCarga
        { get; set; }

        public global::MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, UnidadeMedidaCarga>> UnidadesMedidaCarga
        { get; set; }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public String TipoMedida
        {
            get { return GetProperty(() => TipoMedida); }
            set { SetProperty(() => TipoMedida, value); }
        }

        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        [Valid]
        public global::MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<QuantidadeCargaDto> QuantidadesCarga
        { get; set; }

        /// <summary>
        /// The total is computed on each read rather than stored. For that reason Adicionar and
        /// Remover raise its change notification themselves. For example, entries with Valor 10 and
        /// 5.5 give 15.5.
        /// </summary>
        public decimal TotalQuantidadesCarga
        {
            get { return QuantidadesCarga.Itens.Sum(x => x.Valor); }
        }

        public Boolean TemItens
        {
            get { return GetProperty(() => TemItens); }
            set { SetProperty(() => TemItens, value); }
        }

        public global::System.Windows.Input.ICommand AdicionarCommand
        { get; set; }

        public global::System.Windows.Input.ICommand RemoverCommand
        { get; set; }

        /// <summary>
        /// Both conditions must hold. Quantidade 0 gives false, and Quantidade 2 with TipoMedida "
        /// " also gives false because a whitespace-only measure type is rejected.
        /// </summary>
        private bool PodeAdicionar()
        { return Quantidade > decimal.Zero && !String.IsNullOrWhiteSpace(TipoMedida); }

        private void Adicionar()
        {
            // The unit of measure comes from whatever item is currently selected in
            // UnidadesMedidaCarga, not from a typed field.
            QuantidadesCarga.Adicionar(new QuantidadeCargaDto()
            {
                Quantidade = this.Quantidade,
                TipoMedida = this.TipoMedida,
                UnidadeMedidaCarga = this.UnidadesMedidaCarga.ItemSelecionado.Value,
                Valor = this.Valor
            });

            // Clearing the entry fields makes PodeAdicionar false again, so the same entry cannot
            // be added twice without new input.
            Quantidade = 0;
            TipoMedida = string.Empty;
            Valor = 0;

            RaisePropertyChanged(() => TotalQuantidadesCarga);
        }

        /// <summary>
        /// Only a QuantidadeCargaDto instance enables removal; any other object, or null, disables
        /// it.
        /// </summary>
        private bool PodeRemover(object obj)
        {
            return obj.IsNotNull() && obj is QuantidadeCargaDto;
        }

        private void Remover(object obj)
        {
            QuantidadesCarga.Remover(obj as QuantidadeCargaDto);
            RaisePropertyChanged(() => TotalQuantidadesCarga);
        }

        public override void ProjectedAsViewModel()
        {
            ProdutoPredominante = this.Dto.ProdutoPredominante;
            ValorCarga = this.Dto.ValorCarga;
            ValorAverbacao = this.Dto.ValorAverbacao;

            OutrasCaracteristicasCarga = new Lista<System.Collections.Generic.KeyValuePair<string, OutraCaracteristicaCarga>>();
            OutrasCaracteristicasCarga.Adicionar(HelperEnum.ObterParDeValores<OutraCaracteristicaCarga>());
            // The characteristic list is positioned on the DTO's current value. The unit list just
            // below always starts at its first item.
            OutrasCaracteristicasCarga.Posicionar(x => x.Value == this.Dto.OutraCaracteristicaCarga);

            UnidadesMedidaCarga = new Lista<System.Collections.Generic.KeyValuePair<string, UnidadeMedidaCarga>>();
            UnidadesMedidaCarga.Adicionar(HelperEnum.ObterParDeValores<UnidadeMedidaCarga>());
            UnidadesMedidaCarga.PosicionarNoPrimeiro();

            QuantidadesCarga = new Lista<QuantidadeCargaDto>();
            // The handler is attached before the DTO's quantities are added to the list.
            QuantidadesCarga.AlterouEvent += QuantidadesCargaOnAlterouEvent;
            QuantidadesCarga.Adicionar(this.Dto.QuantidadesCarga);
            QuantidadesCarga.PosicionarNoPrimeiro();

            // TemItens is also set directly from the DTO's collection.
            TemItens = this.Dto.QuantidadesCarga.Any();
        }

        private void QuantidadesCargaOnAlterouEvent(object sender, System.Collections.Generic.IEnumerable<QuantidadeCargaDto> quantidadeCargaDtos)
        {
            // TemItens reflects the collection passed by the event, so it turns false when the
            // last entry is removed.
            TemItens = quantidadeCargaDtos.Any();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var cargaDto = dto as ConhecimentoTransporteEletronicoDto;
            if (cargaDto.IsNull())
            { return; }

            cargaDto.ProdutoPredominante = this.ProdutoPredominante;
            cargaDto.ValorCarga = this.ValorCarga;
            cargaDto.ValorAverbacao = this.ValorAverbacao;
            // The stored characteristic is the selected pair's enum value. QuantidadesCarga
            // receives the list's current Itens.
            cargaDto.OutraCaracteristicaCarga = this.OutrasCaracteristicasCarga.ItemSelecionado.Value;
            cargaDto.QuantidadesCarga = QuantidadesCarga.Itens;

            base.AtualizarDto(ref cargaDto);
        }

        public override void Dispose()
        {
            OutrasCaracteristicasCarga.Dispose();
            UnidadesMedidaCarga.Dispose();
            // The handler is detached before the list is disposed.
            QuantidadesCarga.AlterouEvent -= QuantidadesCargaOnAlterouEvent;
            QuantidadesCarga.Dispose();

            base.Dispose();
        }
    }
}
