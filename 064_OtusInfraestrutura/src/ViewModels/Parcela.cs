/*
 * Represents one installment being edited: an amount, a due date, an order and a reference, plus a
 * selectable list of payment species and a selectable list of accounts. The constructor fills both
 * lists and positions each on its first item. After that, a change of selection in either list
 * raises ParcelaPosicionadaEvent so listeners can react. Choosing an account whose agency has a
 * boleto also moves the species selection to the species with Codigo 8. On request, the current
 * values and selections are turned into a RecebimentoDto or a PagamentoDto, and Dispose detaches
 * the list handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
 
namespace Otus.Infraestrutura.ViewModels
{
    public class Parcela : ViewModelValidationBase
    {
        /// <summary>
        /// Raised with EventArgs.Empty after the selected account or the selected species changes.
        /// </summary>
        public event EventHandler ParcelaPosicionadaEvent;

        /// <summary>
        /// Handlers are attached only after PosicionarNoPrimeiro, so the initial positioning of
        /// either list does not reach ParcelaPosicionadaEvent through these handlers.
        /// </summary>
        public Parcela(IEnumerable<ContaDto> contas, IEnumerable<EspeciePagamentoDto> especies)
        {            
            Especies = new Lista<EspeciePagamentoDto>();            
            Especies.Adicionar(especies);
            Especies.PosicionarNoPrimeiro();
            Especies.AlterouItemSelecionadoEvent += EspeciesOnAlterouItemSelecionadoEvent;

            Contas = new Lista<ContaDto>();
            Contas.Adicionar(contas);
            Contas.PosicionarNoPrimeiro();
            Contas.AlterouItemSelecionadoEvent += ContasOnAlterouItemSelecionadoEvent;
        }

        private void ContasOnAlterouItemSelecionadoEvent(object sender, ContaDto contaDto)
        {
            // Is<BoletoDtoNull>() tests for the null-object boleto. Only an agency with a real
            // boleto forces the species choice; otherwise the species selection is left as it was.
            if (!contaDto.Agencia.Boleto.Is<BoletoDtoNull>())
            {
                Especies.Posicionar(x => x.Codigo.Equals(8));
            }

            OnParcelaPosicionadaEvent();
        }

        private void EspeciesOnAlterouItemSelecionadoEvent(object sender, EspeciePagamentoDto especiePagamentoDto)
        {
            OnParcelaPosicionadaEvent();
        }

        protected virtual void OnParcelaPosicionadaEvent()
        {
            // Copying the delegate to a local keeps the null check and the invocation on the same
            // delegate, even if a handler unsubscribes in between.
            var handler = ParcelaPosicionadaEvent;
            handler?.Invoke(this, EventArgs.Empty);
        }

        public Lista<EspeciePagamentoDto> Especies
        {
            get { return GetProperty(() => Especies); }
            set { SetProperty(() => Especies, value); }
        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        public int Ordem
        {
            get { return GetProperty(() => Ordem); }
            set { SetProperty(() => Ordem, value); }
        }

        public DateTime Vencimento
        {
            get { return GetProperty(() => Vencimento); }
            set { SetProperty(() => Vencimento, value); }
        }

        /// <summary>
        /// The attribute makes validation reject zero and negative amounts, for example 0.00 or
        /// -5.00.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O 'Valor da parcela' deve ser maior que zero.")]
        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public long Referencia
        {
            get { return GetProperty(() => Referencia); }
            set { SetProperty(() => Referencia, value); }
        }

        /// <summary>
        /// Detaching from both lists first stops their selection events from calling back into this
        /// instance after disposal.
        /// </summary>
        public override void Dispose()
        {
            Especies.AlterouItemSelecionadoEvent -= EspeciesOnAlterouItemSelecionadoEvent;
            Contas.AlterouItemSelecionadoEvent -= ContasOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }

        /// <summary>
        /// Acrescimo and Desconto are fixed at zero, so ValorTotal equals Valor: a 150.00
        /// installment yields Valor 150.00 and ValorTotal 150.00. Conta and EspeciePagamento take
        /// the current selections, while Contas carries the whole account list.
        /// </summary>
        public RecebimentoDto ObterDto()
        {
            var pagamentoDto = new RecebimentoDto
            {
                Acrescimo = 0.00M,                
                Ativo = true,
                Referencia = Referencia,
                Valor = Valor,
                DataVencimento = Vencimento,
                Ordem = Ordem,
                Conta = Contas.ItemSelecionado,
                EspeciePagamento = Especies.ItemSelecionado,
                ValorTotal = Valor,
                Contas = Contas.Itens,
                Desconto = 0.00M
            };

            return pagamentoDto;
        }

        /// <summary>
        /// Builds the same data as ObterDto, but as a PagamentoDto and without Referencia.
        /// </summary>
        public PagamentoDto ObterPagamentoDto()
        {
            var pagamentoDto = new PagamentoDto()
            {
                Acrescimo = 0.00M,                
                Ativo = true,
                Valor = Valor,
                DataVencimento = Vencimento,
                Ordem = Ordem,
                Conta = Contas.ItemSelecionado,
                EspeciePagamento = Especies.ItemSelecionado,
                ValorTotal = Valor,
                Contas = Contas.Itens,
                Desconto = 0.00M,
            };

            return pagamentoDto;
        }
    }
}
