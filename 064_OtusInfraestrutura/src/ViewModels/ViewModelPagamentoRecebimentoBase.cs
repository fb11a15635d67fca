/*
 * View model base for editing a payment or receipt. ProjectedAsViewModel copies a
 * PagamentoRecebimentoDto into bindable properties, builds the species, account, chart-of-accounts
 * and cost-centre lists, and selects the current entry in each. Callbacks from the person search,
 * the list views and the new-account form feed the chosen item back into these lists and select
 * it. Pessoa and NomePessoa are kept in step: setting Pessoa rewrites the name, and clearing the
 * name resets Pessoa to a PessoaDtoNull. For receipts only, choosing a person also applies that
 * client's default species and reference account.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Situacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using Otus.Infraestrutura.Commands;

#endregion

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ViewModelPagamentoRecebimentoBase<TDto> : ViewModelAtivoBase<TDto>, IViewModelIndice
        where TDto : PagamentoRecebimentoDto
    {
        protected ViewModelPagamentoRecebimentoBase()
        {
        }

        protected ViewModelPagamentoRecebimentoBase(TDto dto)
            : base(dto)
        {
        }

        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter
        {
            get { return new SelecaoCommandParameter<PessoaDto>("PessoaListaView", SelecionarPessoa); }
        }

        public ICommand PesquisarPessoaCommand
        {
            get { return new DevExpress.Mvvm.DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        /// <summary>
        /// Runs the person search with the typed name across every person type. A chosen person
        /// goes to SelecionarPessoa, and the last callback forwards its parameter to the navigation
        /// command the view passed in.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomePessoa, TipoPessoaCadastro.Todos,
                SelecionarPessoa,
                parametro => navegarCommand.Execute(parametro));
        }

        private void SelecionarPessoa(PessoaDto pessoa)
        {
            Pessoa = pessoa;
            PosicionarPadroesDoCliente();
        }

        /// <summary>
        /// Client defaults apply only when Dto is a RecebimentoDto. A person with no client, or
        /// with a ClienteDtoNull, leaves species and account unchanged. A species code of 0 or less
        /// means there is no default.
        /// </summary>
        private void PosicionarPadroesDoCliente()
        {
            if (!(Dto is RecebimentoDto))
            {
                return;
            }

            ClienteDto cliente = Pessoa?.Cliente;
            if (HelperObject.IsNull(cliente) || HelperObject.Is<ClienteDtoNull>(cliente))
            {
                return;
            }

            if (cliente.CodigoEspeciePagamento > 0)
            {
                Especies?.Posicionar(x => x.Codigo.Equals(cliente.CodigoEspeciePagamento));
            }

            // The reference account is looked up only among the accounts already in Contas. An
            // empty reference, or an id not found there, keeps the current Conta.
            ContaDto conta = string.IsNullOrEmpty(cliente.ContaReferencia)
                ? null
                : Contas?.FirstOrDefault(x => x.Id.Equals(cliente.ContaReferencia));

            if (HelperObject.IsNotNull(conta))
            {
                Conta = conta;
            }
        }

        public SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter
        {
            get
            {
                // The chosen cost centre is added only if no item has the same CodigoUnico, and is
                // then selected. Picking the same one twice therefore selects it without adding a
                // duplicate.
                return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView", centroCusto => {
                    if (!CentrosCusto.Existe(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico)))
                    {
                        CentrosCusto.Adicionar(centroCusto);
                    }

                    CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico));
                });
            }
        }

        public SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter
        {
            get
            {
                // Same rule as for cost centres: add when the CodigoUnico is missing, then select
                // by CodigoUnico.
                return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView", planoConta => {
                    if (!PlanosConta.Existe(x => x.CodigoUnico.Equals(planoConta.CodigoUnico)))
                    {
                        PlanosConta.Adicionar(planoConta);
                    }
                    PlanosConta.Posicionar(x => x.CodigoUnico.Equals(planoConta.CodigoUnico));
                });
            }
        }

        public SelecaoCommandParameter<ContaDto> ContaCommandParameter
        {
            get { return CadastrarConta(); }
        }

        /// <summary>
        /// Each read of ContaCommandParameter builds a new parameter that opens the account add
        /// form with a fresh ContaDto. The form's view model type is resolved by name at runtime.
        /// If that type loads, it is created with the DTO and passed as "ContaViewModel"; if not,
        /// the parameter is sent without it. The account chosen on the form comes back through
        /// SetarConta.
        /// </summary>
        private SelecaoCommandParameter<ContaDto> CadastrarConta() {

            ContaDto conta = new ContaDto();

            var parameter = new SelecaoCommandParameter<ContaDto>("ContaFichaAdicionarView", SetarConta);

            Type contaViewModelAdicionarType = Type.GetType(QualifiedNames.ContaViewModel);

            if (contaViewModelAdicionarType != null) {
                parameter.AdicionarParametro("ContaViewModel",
                    Activator.CreateInstance(contaViewModelAdicionarType, conta) as IViewModelPrincipal);
            }

            return parameter;

        }

        /// <summary>
        /// Adds the account when no item in Contas has its Id, then selects it by Id, so an account
        /// already listed is only selected.
        /// </summary>
        private void SetarConta(ContaDto conta)
        {
            if (Contas.All(x => x.Id != conta.Id))
            {
                Contas.Add(conta);
            }

            PosicionarConta(conta);
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Documento' é obrigatório.")]
        public string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        public int Ordem
        {
            get { return GetProperty(() => Ordem); }
            set { SetProperty(() => Ordem, value); }
        }

        public Lista<EspeciePagamentoDto> Especies
        {
            get { return GetProperty(() => Especies); }
            set { SetProperty(() => Especies, value); }
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set
            {
                SetProperty(() => Pessoa, value);
                // NomePessoa is recomputed on every set. A null Pessoa or a PessoaDtoNull gives an
                // empty string.
                NomePessoa = ObterNomePessoa();
            }
        }

        private string ObterNomePessoa()
        {
            if (!HelperObject.Is<PessoaDtoNull>(Pessoa) && !HelperObject.IsNull(Pessoa))
            {
                return Pessoa.Nome;
            }

            return string.Empty;
        }

        /// <summary>
        /// Runs after NomePessoa is set. Only an empty name with a real person selected resets
        /// Pessoa. That reset sets NomePessoa to empty again, and any repeat call does nothing
        /// because Pessoa is by then a PessoaDtoNull.
        /// </summary>
        private void RemoverPessoaQuandoNomeApagado()
        {
            if (HelperString.IsNullOrEmpty(NomePessoa) && HelperObject.IsNotNull(Pessoa) &&
                HelperObject.IsNot<PessoaDtoNull>(Pessoa))
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        [Required(AllowEmptyStrings = false,
            ErrorMessage =
                "Selecione o campo 'Pessoa' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string PessoaSelecionada
        {
            // Empty unless a real person is selected. Text typed without choosing a result from
            // the search therefore fails the Required check here, even though NomePessoa itself is
            // filled.
            get
            {
                if (!HelperObject.IsNull(Pessoa) && !HelperObject.Is<PessoaDtoNull>(Pessoa))
                {
                    return NomePessoa;
                }

                return string.Empty;
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Pessoa' é obrigatório.")]
        public string NomePessoa
        {
            get { return GetProperty(() => NomePessoa); }
            set { SetProperty(() => NomePessoa, value, RemoverPessoaQuandoNomeApagado); }
        }

        public ObservableCollection<ContaDto> Contas { get; protected set; }

        [Required(ErrorMessage = "O campo 'Conta' é obrigatório.")]
        public ContaDto Conta
        {
            get { return GetProperty(() => Conta); }
            set { SetProperty(() => Conta, value, OnAlterouConta); }
        }

        public virtual void OnAlterouConta()
        {
        }

        [CustomValidation(typeof(ViewModelPagamentoRecebimentoBase<PagamentoRecebimentoDto>), "ValidarValor",
            ErrorMessage = "O campo 'Valor' deve ser maior que zero.")]
        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        /// <summary>
        /// Non-decimal or null values become null, and null &gt; 0 is false, so they fail. For
        /// example, 0 and -5 fail, while 0.01 passes.
        /// </summary>
        public static ValidationResult ValidarValor(object value, ValidationContext context)
        {
            if ((value as decimal?) > 0)
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(string.Empty);
        }

        public Situacao Situacao
        {
            get { return GetProperty(() => Situacao); }
            set { SetProperty(() => Situacao, value); }
        }

        public Lista<PlanoContaDto> PlanosConta
        {
            get { return GetProperty(() => PlanosConta); }
            set { SetProperty(() => PlanosConta, value); }
        }

        public Lista<CentroCustoDto> CentrosCusto
        {
            get { return GetProperty(() => CentrosCusto); }
            set { SetProperty(() => CentrosCusto, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        /// <summary>
        /// The order matters. Contas must be built before PosicionarConta looks up the DTO's
        /// account. The Pessoa setter does not call PosicionarPadroesDoCliente, so loading a
        /// receipt keeps its stored species and account instead of the client's defaults.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Documento = Dto.Documento;
            Ordem = Dto.Ordem;
            ProjetarEspecies();
            Pessoa = Dto.Pessoa;
            Contas = new ObservableCollection<ContaDto>(Dto.Contas);
            PosicionarConta(Dto.Conta);
            Valor = Dto.Valor;
            Situacao = SituacaoValueObjectService.ObterSituacao(Dto.Situacao.Codigo);
            PlanosConta = new Lista<PlanoContaDto>();
            PlanosConta.Adicionar(Dto.PlanosConta);
            // A PlanoContaDtoNull means the DTO has no plan, so the principal plan is selected
            // instead: Receita when the DTO's exact type is RecebimentoDto, Despesa for any other
            // type, including subclasses of RecebimentoDto.
            if (HelperObject.Is<PlanoContaDtoNull>(Dto.PlanoConta))
            {
                if (Dto.GetType() == typeof (RecebimentoDto))
                {
                    PlanosConta.Posicionar(x => x.IsPrincipal && x.Tipo == TipoPlanoConta.Receita);

                }
                else
                {
                    PlanosConta.Posicionar(x => x.IsPrincipal && x.Tipo == TipoPlanoConta.Despesa);
                }
                
            }
            else
            {
                PlanosConta.Posicionar(x => x.CodigoUnico.Equals(Dto.PlanoConta.CodigoUnico));

            }
            CentrosCusto = new Lista<CentroCustoDto>();
            CentrosCusto.Adicionar(Dto.CentrosCusto);
            // The cost centre is always matched by CodigoUnico, with no separate branch for a
            // missing one.
            CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(Dto.CentroCusto.CodigoUnico));
            Observacao = Dto.Observacao;
        }

        private void ProjetarEspecies()
        {
            // Species are rebuilt on each projection from the shared value-object repository,
            // copying only Codigo and Descricao.
            Especies = new Lista<EspeciePagamentoDto>();
            Especies.Adicionar(
                EspeciePagamentoValueObjectRepository.ValueObjectRepository.Dados
                    .Select(item => new EspeciePagamentoDto
                    {
                        Codigo = item.Codigo,
                        Descricao = item.Descricao
                    }).ToListEmptyWhenNull());
            
            // With no species on the DTO, the first species in the list is selected.
            if (HelperObject.Is<EspeciePagamentoDtoNull>(Dto.EspeciePagamento))
            {
                   Especies.PosicionarNoPrimeiro();
            }
            else
            {
                Especies.Posicionar(x => x.Codigo == Dto.EspeciePagamento.Codigo);
            }
        }

        private void PosicionarConta(ContaDto contaDto)
        {
            // A ContaDtoNull selects the first account, or null when Contas is empty. Any other
            // account is matched by Id, giving null when it is not in the list.
            Conta = HelperObject.Is<ContaDtoNull>(contaDto) ? Contas.FirstOrDefault() : Contas.FirstOrDefault(x => x.Id.Equals(contaDto.Id));
        }

        /// <summary>
        /// Clears and releases the lists before base.Dispose. Setting Conta to null also triggers
        /// OnAlterouConta.
        /// </summary>
        public override void Dispose()
        {
            Contas.Clear();
            Conta = null;
            PlanosConta.Dispose();
            CentrosCusto.Dispose();
            PlanosConta = null;
            CentrosCusto = null;
            base.Dispose();
        }
    }
}
