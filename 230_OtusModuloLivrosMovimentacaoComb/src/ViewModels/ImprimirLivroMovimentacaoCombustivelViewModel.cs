/*
 * Backs the form that sets up printing of the fuel movement book. It holds the reference month,
 * the opening and closing dates, the order number, which sections to print, an optional fuel
 * product and a list of distributors. Each editable property copies its value into Model through
 * the SetProperty callback, so Model is what carries the choices onward. ProjectedAsViewModel sets
 * the defaults and builds the distributor list, and it must run before that list is used. It also
 * subscribes to the list's change event, which Dispose removes again. A distributor is picked into
 * Distribuidora by search or selection and then moved into the list by
 * AdicionarDistribuidoraCommand.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class ImprimirLivroMovimentacaoCombustivelViewModel : ViewModelBase<ImprimirLivroMovimentacaoCombustivel>, IViewModelPrincipal
    {
        public ImprimirLivroMovimentacaoCombustivelViewModel()
        { }

        public ImprimirLivroMovimentacaoCombustivelViewModel(ImprimirLivroMovimentacaoCombustivel dto) : base(dto)
        {
            // Only this constructor creates AdicionarDistribuidoraCommand; the parameterless one
            // leaves it unset.
            AdicionarDistribuidoraCommand = new DelegateCommand(AdicionarDistribuidoraNaLista, PodeAdicionarDistribuidoraNaLista);
        }

        public override void ProjectedAsViewModel()
        {
            // The fuel product search is shown only when the configured book type equals 1, and
            // Valido depends on this flag.
            MostrarBuscaCombustivel = ConfiguracaoDto.Geral.TipoLivroMovimentacaoCombustivel.Valor == 1;
            // Defaults to the previous month; for example, if today is March 31, AddMonths gives
            // the last day of February, so the opening date is February 1 and DaysInMonth gives
            // the closing date as February's last day.
            Data = DateTime.Today.AddMonths(-1);
            DataAbertura = new DateTime(Data.Year, Data.Month, 1);
            DataFechamento = new DateTime(Data.Year, Data.Month, DateTime.DaysInMonth(Data.Year, Data.Month));
            ImprimirAbertura = true;
            ImprimirFolhas = true;
            ImprimirFechamento = true;
            // A null-object product rather than null, so Valido can test its type with IsNot.
            ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
            Distribuidoras = new ListaDistribuidoraViewModel(new List<ItemDistribuidoraDto>());
            // Every change to the list rewrites Model.Distribuidora; Dispose detaches this
            // handler.
            Distribuidoras.AlterouEvent += DistribuidorasOnAlterouEvent;
        }

        private void DistribuidorasOnAlterouEvent(object sender, IEnumerable<ItemDistribuidoraDto> itemDistribuidoraDtos)
        {
            // Model receives the listed names joined by newlines, not the list itself.
            Model.Distribuidora = Distribuidoras.Distribuidora;
        }

        public void AtualizarDto<T>(ref T dto)
        {
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }
        #region Props

        public DateTime Data
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => Data); }
            set
            {
                SetProperty(() => Data, value,
                () => Model.Data = value);
            }
        }

        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => ProdutoServicoEmpresa); }
            set
            {
                // Model keeps only the product's Id, and a null product stores a null reference.
                SetProperty(() => ProdutoServicoEmpresa, value,
                () => Model.ProdutoServicoEmpresaReferencia = value?.Id);
            }
        }

        public ISelecaoCommandParameter CombustivelCommandParameter
        {
            [DebuggerStepThrough]
            get
            {
                // A new parameter is built on each read; a pick from ProdutoServicoListaView sets
                // ProdutoServicoEmpresa, and the validator rejects any product whose type is not
                // fuel, showing the given message.
                return new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                    (dto) => { ProdutoServicoEmpresa = dto; },
                    new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Combustivel, "Selecione um produto do tipo combustível!", HorizontalAlignment.Center));
            }
        }

        public bool MostrarBuscaCombustivel
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => MostrarBuscaCombustivel); }
            set { SetProperty(() => MostrarBuscaCombustivel, value); }
        }

        public bool ImprimirAbertura
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => ImprimirAbertura); }
            set
            {
                SetProperty(() => ImprimirAbertura, value,
                () => Model.ImprimirAbertura = value);
            }
        }

        public int NumeroOrdem
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => NumeroOrdem); }
            set
            {
                SetProperty(() => NumeroOrdem, value,
                () => Model.NumeroOrdem = value);
            }
        }

        public DateTime DataAbertura
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => DataAbertura); }
            set
            {
                SetProperty(() => DataAbertura, value,
                () => Model.DataAbertura = value);
            }
        }

        public bool ImprimirFolhas
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => ImprimirFolhas); }
            set
            {
                SetProperty(() => ImprimirFolhas, value,
                () => Model.ImprimirFolhas = value);
            }
        }

        public bool ImprimirFechamento
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => ImprimirFechamento); }
            set
            {
                SetProperty(() => ImprimirFechamento, value,
                () => Model.ImprimirFechamento = value);
            }
        }

        public DateTime DataFechamento
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => DataFechamento); }
            set
            {
                SetProperty(() => DataFechamento, value,
                () => Model.DataFechamento = value);
            }
        }

        public ListaDistribuidoraViewModel Distribuidoras
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => Distribuidoras); }
            set { SetProperty(() => Distribuidoras, value); }
        }

        public ICommand AdicionarDistribuidoraCommand { get; set; }

        private void AdicionarDistribuidoraNaLista()
        {
            // Any entry with the same name, compared with case-sensitive string equality, is
            // removed first, so a name never appears twice even if the command runs without its
            // CanExecute check.
            if (Distribuidoras.Existe(x => x.Distribuidora.Equals(Distribuidora.Nome)))
                Distribuidoras.Remover(Distribuidoras.Itens.FirstOrDefault(x => x.Distribuidora.Equals(Distribuidora.Nome)));

            Distribuidoras.Adicionar(new ItemDistribuidoraDto
            {
                Distribuidora = Distribuidora.Nome,
            });

            // Clearing the selection makes PodeAdicionarDistribuidoraNaLista false until another
            // distributor is chosen.
            Distribuidora = null;
        }

        public bool PodeAdicionarDistribuidoraNaLista()
        {
            // Adding needs a real person (not null and not the null object) whose name is not
            // already listed; Distribuidora.Nome is read only after the null test.
            return Distribuidora != null &&
                  Distribuidoras.Itens.All(x => !x.Distribuidora.Equals(Distribuidora.Nome)) &&
                  !Distribuidora.Is<PessoaDtoNull>();
        }

        public PessoaDto Distribuidora
        {
            [DebuggerStepThrough]
            get { return GetProperty(() => Distribuidora); }

            set { SetProperty(() => Distribuidora, value); }
        }

        public override bool Valido
        {
            get
            {
                // Because && binds tighter than ||, printing folhas or fechamento is always valid.
                // Opening alone also needs a product while the fuel search is shown. For example,
                // with the search shown, no product and only ImprimirAbertura checked, the result
                // is false; checking ImprimirFolhas as well makes it true.
                return ((!MostrarBuscaCombustivel || ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>()) && ImprimirAbertura) || ImprimirFolhas || ImprimirFechamento;
            }
        }

        public ISelecaoCommandParameter DistribuidoraCommandParameter
        {
            get
            {
                // Choosing a person from PessoaListaView stores it in Distribuidora, ready for the
                // add command.
                return new SelecaoCommandParameter<PessoaDto>("PessoaListaView",
                    (dto) => { Distribuidora = dto; }, true);
            }
        }

        public ICommand PesquisarDistribuidoraCommand
        {
            // A new command is returned on each read; its parameter is the navigation command
            // handed on to the search.
            get { return new DelegateCommand<ICommand>(PesquisarDistribuidora); }
        }

        private async void PesquisarDistribuidora(ICommand navegarCommand)
        {
            // The search starts from the current name (null when nothing is chosen) and is limited
            // to legal-entity persons. A found person is set directly; otherwise the search
            // parameter is passed to navegarCommand.
            await PesquisaPessoa.ExecutarAsync(Distribuidora?.Nome, MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.Juridica,
                (dto) => { Distribuidora = dto; },
                (parametro) => { navegarCommand.Execute(parametro); }, true);
        }
        #endregion

        public IFormulario CriarFormulario()
        {
            // The form is built over a new, empty DTO, not over this view model's Model.
            return new ImprimirLivroMovimentacaoCombustivelFormulario(new ImprimirLivroMovimentacaoCombustivel());
        }

        public string ToTituloFicha()
        {
            return "Livro de movimentação de combustível";
        }

        public override void Dispose()
        {
            // Detaches the list handler before the base disposal runs.
            Distribuidoras.AlterouEvent -= DistribuidorasOnAlterouEvent;
            base.Dispose();
        }
    }
}
