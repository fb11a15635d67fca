/*
 * Links payment or receipt installments (parcelas) to one bank-extract line. The line's document,
 * description, value and date are projected from an ItemLancamentoViewModel.
 * ParcelaCommandParameter opens a multi-selection list of receipts for credits or payments
 * otherwise. Chosen installments go into Parcelas and their total is checked against Valor.
 * AtualizarDto then writes them back into the line's dto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class ItemExtratoViewModel : ViewModelDtoBase<ItemLancamentoViewModel>, IViewModelPrincipal
    {
        /// <summary>
        /// Installments picked on this screen. They feed ResumoTotalSelecionado and are written to
        /// the dto by AtualizarDto.
        /// </summary>
        public Lista<PagamentoRecebimentoDto> Parcelas { get; set; } = new Lista<PagamentoRecebimentoDto>();
        /// <summary>
        /// This constructor leaves RemoverParcelaCommand unset; only the dto constructor creates
        /// it.
        /// </summary>
        public ItemExtratoViewModel()
        {
        }

        public ItemExtratoViewModel(ItemLancamentoViewModel dto) : base(dto)
        {
            RemoverParcelaCommand = new DelegateCommand<PagamentoRecebimentoDto>(RemoverParcela);
        }


        /// <summary>
        /// A null argument is ignored. After a removal, the total summary is raised so the view
        /// refreshes it.
        /// </summary>
        private void RemoverParcela(PagamentoRecebimentoDto obj)
        {
            if (HelperObject.IsNull(obj))
            {
                return;
            }
            Parcelas.Remover(obj);
            RaisePropertyChanged(() => ResumoTotalSelecionado);
        }

        public string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set { SetProperty(() => Data, value); }
        }

        /// <summary>
        /// Built anew on every read, so the search text and LancamentoExtratoDto reflect the
        /// current Valor, Documento and Data. "InformacaoPesquisa" is the formatted value and the
        /// document joined by "|", for example "&lt;formatted value&gt;|123" for Documento "123".
        /// </summary>
        public virtual SelecaoCommandParameter<IEnumerable<PagamentoRecebimentoDto>> ParcelaCommandParameter
        {
            get
            {
                var x = new SelecaoCommandParameter<IEnumerable<PagamentoRecebimentoDto>>(Dto.Credito ? "RecebimentoListaView" : "PagamentoListaView", AdicionarParcelaRecebimento, multiplaSelecao: true);
                x.Parametros.Add("InformacaoPesquisa", string.Format("{0}|{1}", Valor.FormatarCampoValor(), Documento));
                var lancamentoExtratoDto = new LancamentoExtratoDto
                {
                    Descricao = Descricao,
                    Valor = Valor,
                    Documento = Documento,
                    DataVencimento = Data,
                    ContaReferencia = Dto.Conta.Id
                };

                x.Parametros.Add("LancamentoExtrato", lancamentoExtratoDto);
                return x;
            }
        }

        /// <summary>
        /// A null item or a duplicate (same Documento and Ordem) stops the whole loop through the
        /// return, so later items in the same batch are not added. The total is checked after each
        /// addition. With Valor 100 and picks of 60 then 50, the check after the second pick sums
        /// 110 and shows the warning.
        /// </summary>
        private void AdicionarParcelaRecebimento(IEnumerable<PagamentoRecebimentoDto> dtos)
        {
            foreach (var dto in dtos)
            {
                if (HelperObject.IsNull(dto) || Parcelas.Itens.Any(x => x.Documento == dto.Documento && x.Ordem == dto.Ordem))
                {
                    return;
                }

                Parcelas.Adicionar(dto);
                VerificarValorParcelas();
            }

        }

        /// <summary>
        /// This only warns. Installments over the limit stay in the list, and the total summary is
        /// raised either way.
        /// </summary>
        private void VerificarValorParcelas()
        {
            if (Parcelas.Itens.Sum(x => x.Valor) > Valor)
            {
                DialogoFactory.MostrarDialogoConfirma("O valor das parcelas selecionadas excede o valor que pode ser quitado com o documento atual.", false);
            }

            RaisePropertyChanged(() => ResumoTotalSelecionado);
        }

        public string ResumoTotalSelecionado
        {
            get
            {
                // The n2 format gives two decimals with group separators in the current culture,
                // for example 1234.5 becomes "1,234.50" in en-US.
                return $"Total selecionado: {Parcelas.Itens.Sum(x => x.Valor):n2}";
            }
        }

        public override void ProjectedAsViewModel()
        {
            Documento = Dto.Documento;
            Descricao = Dto.Descricao;
            Valor = Dto.Valor;
            Data = Dto.DataHoraCompetencia;
        }

        /// <summary>
        /// This acts only when the dto is an ItemLancamentoViewModel. The chosen installments are
        /// set on it before the base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var itemLancamento = dto as ItemLancamentoViewModel;

            if (HelperObject.IsNull(itemLancamento))
            {
                return;
            }

            itemLancamento.Parcelas = Parcelas.Itens;

            base.AtualizarDto(ref itemLancamento);
        }

        /// <summary>
        /// The form is built over this view model's own Dto, so the tab it creates edits the same
        /// line.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new ItemExtratoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            // No list title is shown for this view model.
            return string.Empty;
        }

        public string ToTituloFicha()
        {
            return "Item extrato";
        }

        public ICommand<PagamentoRecebimentoDto> RemoverParcelaCommand { get; set; }
    }
}
