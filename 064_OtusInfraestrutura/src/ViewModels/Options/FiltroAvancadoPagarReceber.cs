/*
 * Holds the fields of an advanced filter: a date range, a date type, an ordering, a situation, an
 * optional person and account, and a consolidated flag. Person and account are chosen through
 * selection parameters that open list views and copy both the choice and its display text. The
 * unlink commands swap in null-object DTOs and clear that text. Limpar resets the fields and
 * already runs from the constructor.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.Ordenacoes;
using Otus.Infraestrutura.Models;
using DelegateCommand = DevExpress.Mvvm.DelegateCommand;
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class FiltroAvancadoPagarReceber : FiltroAvancadoBase
    {
        public SituacaoComboBox OpcoesSituacao { get; set; } = new SituacaoComboBox();

        protected FiltroAvancadoPagarReceber(IWService service) :
            base(service)
        {
            // Limpar runs before the commands and lists exist; because it is sealed, no derived
            // override can run here against a derived object that is not yet built.
            Limpar();
            DesvincularPessoaCommand = new DelegateCommand(DesvincularPessoa, PodeDesvincularPessoa);
            TiposData = new Lista<TipoFiltroData>();
            TiposData.Adicionar(TiposFiltroData.Dados);
            // The first date type that is a Vencimento starts selected.
            TiposData.Posicionar(x => x is Vencimento);
            Ordenacoes = new Lista<Ordenacao>();
            Ordenacoes.Adicionar(ValueObjectService<Ordenacao, OrdenacaoValueObjectRepository>.ObterTodos());
            // All orderings from the value-object service are loaded, and the first starts
            // selected.
            Ordenacoes.PosicionarNoPrimeiro();
            DesvincularContaCommand = new DelegateCommand(DesvincularConta, PodeDesvincularConta);
        }

        private bool PodeDesvincularPessoa()
        {
            // Unlinking is offered only when IsExactlyObject<PessoaDto> holds for Pessoa; after
            // DesvincularPessoa the property holds a PessoaDtoNull, whereas Limpar leaves it null.
            return Pessoa.IsExactlyObject<PessoaDto>();
        }

        private void DesvincularPessoa()
        {
            Pessoa = new PessoaDtoNull();
            InformacaoPessoa = string.Empty;
        }

        private bool PodeDesvincularConta()
        {
            // Same check as for the person, against ContaDto, with ContaDtoNull set on unlink.
            return Conta.IsExactlyObject<ContaDto>();
        }

        private void DesvincularConta()
        {
            Conta = new ContaDtoNull();
            InformacaoConta = string.Empty;
        }

        public Lista<TipoFiltroData> TiposData
        {
            get => GetProperty(() => TiposData);
            set => SetProperty(() => TiposData, value);
        }

        public Lista<Ordenacao> Ordenacoes
        {
            get => GetProperty(() => Ordenacoes);
            set => SetProperty(() => Ordenacoes, value);
        }

        public DateTime DataInicial
        {
            get => GetProperty(() => DataInicial);
            set => SetProperty(() => DataInicial, value);
        }

        public DateTime DataFinal
        {
            get => GetProperty(() => DataFinal);
            set => SetProperty(() => DataFinal, value);
        }

        /// <summary>
        /// Plain property with no change notification; views show InformacaoPessoa, which is set
        /// alongside it.
        /// </summary>
        public PessoaDto Pessoa { get; set; }

        public ContaDto Conta { get; set; }

        public bool Consolidado
        {
            get => GetProperty(() => Consolidado);
            set => SetProperty(() => Consolidado, value);
        }

        /// <summary>
        /// Computed from DadosSistema.IsMatrizFilial on each read and never announced as changed,
        /// so it reflects that flag only when a binding reads it.
        /// </summary>
        public Visibility PermiteConsolidado => !DadosSistema.IsMatrizFilial 
            ? Visibility.Collapsed 
            : Visibility.Visible;

        public string InformacaoPessoa
        {
            get => GetProperty(() => InformacaoPessoa);
            set => SetProperty(() => InformacaoPessoa, value);
        }

        public string InformacaoConta
        {
            get => GetProperty(() => InformacaoConta);
            set => SetProperty(() => InformacaoConta, value);
        }

        public ICommand DesvincularPessoaCommand { get; set; }

        public ICommand DesvincularContaCommand { get; set; }

        public sealed override void Limpar()
        {
            // Both dates are cut to midnight, so the default range runs from the start of today to
            // the start of tomorrow.
            DataInicial = DateTime.Now.Date;
            DataFinal = DateTime.Now.AddDays(1).Date;
            Pessoa = null;
            Conta = null;
            Consolidado = false;
            base.Limpar();
        }
        
        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter
        {
            get
            {
                // A new parameter is built on every read; its callback stores the selected person
                // and shows its Nome, and it assumes the selection is not null.
                return new SelecaoCommandParameter<PessoaDto>("PessoaListaView", pessoa =>
                {
                    Pessoa = pessoa;
                    InformacaoPessoa = pessoa.Nome;
                }, true);
            }
        }

        public SelecaoCommandParameter<ContaDto> ContaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<ContaDto>("ContaListaView", conta =>
                {
                    Conta = conta;
                    InformacaoConta = conta.Descricao;
                }, true);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            Ordenacoes?.Dispose();
            TiposData?.Dispose();
            Pessoa = null;
            Conta = null;
        }
    }
}
