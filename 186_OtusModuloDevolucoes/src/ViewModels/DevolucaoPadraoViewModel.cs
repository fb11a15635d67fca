/*
 * Drives a screen for returning items from an earlier sale. Picking a sale movement asks the
 * return service for each item's returnable balance and builds the item rows. The rows are held
 * twice: `_itens` is the full master list and `Itens` is the list shown, filtered by the search
 * text. `PesquisarItens` copies the quantities typed in the shown rows back into the master list
 * by item number, then rebuilds the shown list from it. `AtualizarDto` clears the filter first, so
 * every item with a positive quantity reaches the DTO.
 */
namespace Otus.Modulo.Devolucoes.ViewModels
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.Commands;
    using Otus.Infraestrutura.Models;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    public class DevolucaoPadraoViewModel : DevolucaoViewModel
    {
        /// <summary>
        /// Master list that every search rebuilds `Itens` from; quantities typed in `Itens` reach
        /// it only when `PesquisarItens` runs.
        /// </summary>
        public Lista<ItemDevolvidoViewModel> _itens;

        public DevolucaoPadraoViewModel()
            : base()
        {
        }

        /// <summary>
        /// The commands are created only here, so an instance made with the parameterless
        /// constructor has null `RemoverItemCommand`, `PesquisarCommand` and `LimparCommand`.
        /// </summary>
        public DevolucaoPadraoViewModel(DevolucaoDto dto)
            : base(dto)
        {
            RemoverItemCommand = new DelegateCommand<ItemDevolvidoViewModel>(RemoverItem, PodeRemoverItem);
            PesquisarCommand = new DelegateCommand(PesquisarItens, PodePesquisarItens);
            LimparCommand = new DelegateCommand(LimparPesquisa);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Movimentação' é obrigatório.")]
        public String MovimentacaoDescricao
        {
            get { return GetProperty(() => MovimentacaoDescricao); }
            set { SetProperty(() => MovimentacaoDescricao, value); }
        }

        public String MovimentacaoReferencia { get; protected set; }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Cliente' é obrigatório.")]
        public String PessoaNome
        {
            get { return GetProperty(() => PessoaNome); }
            // The callback runs on change and clears `PessoaReferencia` when the name is emptied.
            set { SetProperty(() => PessoaNome, value, RemoverPessoaQuandoNomeApagado); }
        }

        public String PessoaReferencia { get; protected set; }

        public Boolean FocoNaPessoa
        {
            get { return GetProperty(() => FocoNaPessoa); }
            set { SetProperty(() => FocoNaPessoa, value); }
        }

        public String NotaFiscalEletronicaReferencia { get; set; }

        /// <summary>
        /// Returns the name only while a reference is set, so a typed name that was never picked
        /// from the search fails this Required rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Pessoa' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public String PessoaSelecionada
        {
            get
            {
                return !String.IsNullOrEmpty(PessoaReferencia)
                    ? PessoaNome
                    : String.Empty;
            }
        }

        [Valid(ErrorMessage = "A lista deve conter itens.")]
        public Lista<ItemDevolvidoViewModel> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public String InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        public Boolean TemItens
        {
            // Looks at the shown, possibly filtered, list rather than the master list.
            get { return Itens.Itens.Any(); }
        }

        public override Boolean Valido
        {
            get
            {
                // True only when at least one shown item has a positive quantity to return; an
                // empty list or all-zero quantities gives false.
                if (Itens.Itens.Any())
                {
                    return Itens.Itens.Any(x => x.QuantidadeDevolver > 0);
                }

                return false;
            }
        }

        public Decimal Total
        {
            // Sums only the shown items, so an active filter lowers the total.
            get { return Itens.Itens.Sum(x => x.Total); }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            MovimentacaoReferencia = Dto.MovimentacaoReferencia;
            MovimentacaoDescricao = Dto.MovimentacaoDescricao;
            PessoaNome = Dto.PessoaNome;
            PessoaReferencia = Dto.PessoaReferencia;

            // A fresh list is built from the DTO items, replacing whatever was shown before.
            Itens = new Lista<ItemDevolvidoViewModel>();
            Itens.Adicionar(Dto.Itens
                .Select(itemDevolvido => new ItemDevolvidoViewModel(itemDevolvido.ProdutoServicoEmpresaReferencia,
                    itemDevolvido.Codigo,
                    itemDevolvido.Descricao,
                    itemDevolvido.Unidade,
                    itemDevolvido.PrecoUnitario,
                    itemDevolvido.NumeroItem,
                    itemDevolvido.EstoqueVenda,
                    itemDevolvido.Estoque,
                    itemDevolvido.PrecoUnitarioGerarCredito,
                    itemDevolvido.NumeroDocumento,
                    itemDevolvido.MovimentacaoReferencia)));

            _itens = new Lista<ItemDevolvidoViewModel>();
            // A deep clone of the object graph gives the master list its own instances, so edits
            // in the shown rows reach it only through `PesquisarItens`.
            _itens.Adicionar(NClone.Clone.ObjectGraph(Itens.Itens));

            RaisePropertiesChanged(() => Itens, () => MovimentacaoDescricao, () => NFeDevolucaoGerada, () => TemItens);
        }

        public override void ProjectedAsListaViewModel()
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not a `DevolucaoDto` is ignored.
            if (!(dto is DevolucaoDto entidade))
                return;

            // Clearing the filter and searching again saves the typed quantities into the master
            // list and shows every item before they are copied out.
            InformacaoPesquisa = String.Empty;
            PesquisarItens();

            entidade.PessoaNome = PessoaNome;
            entidade.PessoaReferencia = PessoaReferencia;
            entidade.MovimentacaoReferencia = MovimentacaoReferencia;
            entidade.MovimentacaoDescricao = MovimentacaoDescricao;
            // Items with a zero quantity are left out of the saved return.
            entidade.Itens = Itens.Itens
                .Where(x => x.QuantidadeDevolver > 0)
                .Select(item => item.ObterDto())
                .ToListEmptyWhenNull();
        }

        #region MovimentacaoCommand

        public ISelecaoCommandParameter MovimentacaoCommandParameter
        {
            get
            {
                // Opens the sale movement list; the async callback runs with the chosen movement.
                var parameter = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView",
                    async movimentacao =>
                    {
                        try
                        {
                            // Movements that are not a sale's completion are rejected, and the
                            // message is shown by the catch below.
                            if (!movimentacao.IsMovimentacaoEfetivacaoSaida)
                            {
                                throw new Exception("Selecione uma venda.");
                            }

                            // Asks the return service for the returnable balances of the chosen
                            // movement's items, also passing this return's own Id.
                            var saldos = (await DadosSistema.GetService()
                                .Canal<IDevolucaoModuleService, Task<IEnumerable<ItemDevolucaoDto>>>(service =>
                                    service.ObterSaldoItensDevolucao(new[] { movimentacao.Id }, Dto.Id)))
                                .ToListEmptyWhenNull();

                            // Each sale item is matched to a balance by item number; items without
                            // a balance entry are dropped.
                            var todos = movimentacao.Itens
                                .Select(item => new
                                {
                                    Item = item,
                                    Saldo = saldos.FirstOrDefault(x => x.NumeroItem == item.Numero)?.Estoque
                                })
                                .Where(x => x.Saldo.IsNotNull())
                                .ToList();

                            if (!todos.Any())
                            {
                                throw new Exception("Esta venda não possui produtos com saldo disponível para devolução.");
                            }

                            // The system's reserved consumer is replaced by the null-object
                            // person, so name and reference come from `PessoaDtoNull`.
                            var pessoa = movimentacao.Pessoa.ConsumidorReservadoSistema
                                ? new PessoaDtoNull()
                                : movimentacao.Pessoa;

                            PessoaNome = pessoa.Nome;
                            PessoaReferencia = pessoa.Id;
                            MovimentacaoReferencia = movimentacao.Id;
                            MovimentacaoDescricao = movimentacao.ToText;

                            Itens.Limpar();
                            Itens.Adicionar(todos.Select(x => new ItemDevolvidoViewModel(x.Item.ProdutoServicoEmpresaReferencia,
                                x.Item.ProdutoServico.CodigoInterno,
                                x.Item.ProdutoServico.Descricao,
                                x.Item.UnidadeMedida.Sigla,
                                x.Item.TotalLiquido / (x.Item.Quantidade == 0 ? 1 : x.Item.Quantidade),
                                x.Item.Numero,
                                x.Saldo,
                                x.Saldo,
                                x.Item.Total / (x.Item.Quantidade == 0 ? 1 : x.Item.Quantidade),
                                movimentacao.Numero,
                                movimentacao.Id)));

                            // The DTO gets only the new rows whose quantity is already above zero.
                            Dto.Itens = Itens
                                .Itens
                                .Where(x => x.QuantidadeDevolver > 0)
                                .Select(item => item.ObterDto())
                                .ToListEmptyWhenNull();

                            // Unlike the projection, the master list here holds the same instances
                            // as the shown list.
                            _itens = new Lista<ItemDevolvidoViewModel>();
                            _itens.Adicionar(Itens.Itens);

                            // Toggling rather than setting to true makes the value change on every
                            // selection, so a bound view reacts each time.
                            FocoNaPessoa = !FocoNaPessoa;

                            RaisePropertiesChanged(() => Itens, () => TemItens);

                        }
                        catch (Exception ex)
                        {
                            // Covers both validation messages above and any service failure.
                            HelperException.ShowLastException(ex);
                        }
                    }, true);
                // Extra parameter handed to the movement list view.
                parameter.AdicionarParametro("OcultarCheckbox", true);

                // Each read of this property also raises `TemItens`.
                RaisePropertyChanged(() => TemItens);

                return parameter;
            }
        }

        #endregion

        #region PesquisarItensCommand

        public ICommand PesquisarCommand { get; }

        private void PesquisarItens()
        {
            // Null becomes empty; accents are stripped and the text is lowercased before it is
            // compared with each item's `ToText`.
            var informacao = InformacaoPesquisa.ToStringEmptyWhenNull().RemoveDiacritics().ToLower();

            // Quantities are copied by `NumeroItem` from the shown rows into the master rows;
            // master rows hidden by the filter keep their last quantity.
            foreach (var item in _itens.Itens)
            {
                var itemEncontrado = Itens
                    .Itens.FirstOrDefault(x => x.NumeroItem == item.NumeroItem);

                if (itemEncontrado.IsNotNull())
                {
                    item.QuantidadeDevolver = itemEncontrado.QuantidadeDevolver;
                    item.EstoqueDevolvido.Quantidade = itemEncontrado.QuantidadeDevolver;
                }
            }

            Itens.Limpar();
            // The shown list is rebuilt as new instances; an empty search text matches every item,
            // because `Contains` of an empty string is true.
            Itens.Adicionar(_itens
                .Itens
                .Where(x => x.ToText.StartsWith(informacao) || x.ToText.Contains(informacao))
                .Select(itemDevolvido => new ItemDevolvidoViewModel(itemDevolvido.ProdutoServicoEmpresaReferencia,
                    itemDevolvido.Codigo,
                    itemDevolvido.Descricao,
                    itemDevolvido.Unidade,
                    itemDevolvido.PrecoUnitario,
                    itemDevolvido.NumeroItem,
                    itemDevolvido.EstoqueVenda,
                    itemDevolvido.EstoqueDevolvido,
                    itemDevolvido.PrecoUnitarioGerarCredito,
                    itemDevolvido.NumeroDocumento,
                    itemDevolvido.MovimentacaoReferencia)));

            // With no search text the selection goes to the last row, otherwise to the first
            // match.
            if (String.IsNullOrWhiteSpace(informacao))
            {
                Itens.PosicionarNoUltimo();
            }
            else
            {
                Itens.PosicionarNoPrimeiro();
            }
        }

        private bool PodePesquisarItens()
        {
            // Reads the DTO's items, not the shown list, so the command stays disabled until the
            // DTO holds items.
            return Dto.Itens.Any();
        }

        #endregion

        #region ItensCommand

        public ICommand LimparCommand { get; }
        public ICommand PesquisarPessoaCommand
        {
            // Each read returns a new command instance.
            get { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }
        public ICommand<ItemDevolvidoViewModel> RemoverItemCommand { get; set; }

        private void LimparPesquisa()
        {
            InformacaoPesquisa = String.Empty;

            PesquisarItens();
        }

        private bool PodeRemoverItem(ItemDevolvidoViewModel arg)
        {
            return arg.IsNotNull();
        }

        private void RemoverItem(ItemDevolvidoViewModel obj)
        {
            // Removed from the shown list and from the master list that later searches rebuild
            // from.
            Itens.Remover(obj);
            _itens.Remover(obj);
        }

        #endregion

        #region PessoaCommand

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                // The person list opens with a validation step before `SelecionouPessoa` is
                // called.
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView",
                    SelecionouPessoa, ValidacaoPessoa);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
        {
            get
            {
                // Accepts only people with a real client record who are not the system's reserved
                // consumer.
                return new ValidateParameterPessoa<PessoaDto>(x => x.Cliente.IsNot<ClienteDtoNull>() && !x.ConsumidorReservadoSistema,
                    "Selecione uma pessoa do tipo 'Cliente'!",
                    TipoPessoaCadastro.Nenhuma, System.Windows.HorizontalAlignment.Center);
            }
        }

        private void SelecionouPessoa(PessoaDto pessoa)
        {
            PessoaNome = pessoa.Nome;
            PessoaReferencia = pessoa.Id;
        }

        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            // The name typed so far is passed to the person search; when it needs to navigate, the
            // supplied command is run with the search's parameter.
            await PesquisaPessoa.ExecutarAsync(PessoaNome, TipoPessoaCadastro.Nenhuma, SelecionouPessoa,
                parametro => navegarCommand.Execute(parametro), true, ValidacaoPessoa);
        }

        private void RemoverPessoaQuandoNomeApagado()
        {
            // Clearing the reference makes `PessoaSelecionada` empty, so validation again demands
            // a person picked from the search.
            if (PessoaNome.IsNullOrEmpty())
            {
                PessoaReferencia = String.Empty;
            }
        }

        #endregion
    }
}
