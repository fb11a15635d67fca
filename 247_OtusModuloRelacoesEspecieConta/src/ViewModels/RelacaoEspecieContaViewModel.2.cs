/*
 * Edits one link between a payment species and an account, with an optional plan of accounts, cost
 * center and card administrator. ProjectedAsViewModel copies the DTO into selectable collections
 * and picks the current item of each. AtualizarDto writes the chosen values back. Both
 * AtualizarDto and Dispose read those collections, so ProjectedAsViewModel must run first. The
 * administrator and its description keep each other in step through setter callbacks: setting the
 * person fills the text, and clearing the text drops the person, while choosing a species
 * recomputes whether the administrator field is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesEspecieConta;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Lookup;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace Otus.Modulo.RelacoesEspecieConta.ViewModels
{
    public class RelacaoEspecieContaViewModel : ViewModelAtivoBase<RelacaoEspecieContaDto>, IViewModelPrincipal
    {
        #region [Construtores]

        /// <summary>
        /// Does not pass a DTO to the base, and leaves RemoverAdministradoraCommand null unless it
        /// is set through its public setter.
        /// </summary>
        public RelacaoEspecieContaViewModel()
        {
            
        }

        public RelacaoEspecieContaViewModel(RelacaoEspecieContaDto dto)
            : base(dto)
        {
            // The remove command is only created in this constructor.
            RemoverAdministradoraCommand = new DelegateCommand(RemoverAdministradoraCartao);
        }

        #endregion

        #region [Comandos]

        public void RemoverAdministradoraCartao()
        {
            // Assigns the PessoaDtoNull null object instead of null, and the AdministradoraCartao
            // setter callback then turns the description into an empty string.
            AdministradoraCartao = new PessoaDtoNull();
        }

        public ISelecaoCommandParameter AdministradoraCommandParameter
        {
            get
            {
                // A new parameter is built on every read. Its callback stores the picked person,
                // and the validator rejects people who are not administrator registrations.
                return new SelecaoValidacaoInformacaoCommandParameter<PessoaDto>("Administradora", "PessoaListaView", pessoa => AdministradoraCartao = pessoa, ValidatePessoaCommandParameter);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter
        {
            get
            {
                // Accepts a person only when Juridica.AdministradoraCartao passes IsExactlyObject;
                // otherwise the message is shown with centered alignment.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Juridica.AdministradoraCartao.IsExactlyObject(),
                    "Selecione um cadastro do tipo 'Administradora de cartão'!", TipoPessoaCadastro.AdministradoraCartao, System.Windows.HorizontalAlignment.Center);
            }
        }

        public ICommand PesquisarAdministradoraCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarAdministradora); }
        }

        private async void PesquisarAdministradora(ICommand navegarCommand)
        {
            // Searches with the text typed in the description, limited to administrator
            // registrations. It stores any person found and hands navigation parameters to the
            // command supplied by the view.
            await PesquisaPessoa.ExecutarAsync(AdministradoraCartaoDescricao, TipoPessoaCadastro.AdministradoraCartao, pessoa => AdministradoraCartao = pessoa,
                parametro => navegarCommand.Execute(parametro), true, ValidatePessoaCommandParameter, null, "Administradora", null);
        }

        #endregion

        #region [Propriedades]

        /// <summary>
        /// Descrição da pessoa
        /// </summary>
        public String AdministradoraCartaoDescricao
        {
            get { return GetProperty(() => AdministradoraCartaoDescricao); }
            // Each change runs RemoverAdministradoraQuandoDescricaoApagada, so erasing the text
            // can clear the selected administrator.
            set { SetProperty(() => AdministradoraCartaoDescricao, value, RemoverAdministradoraQuandoDescricaoApagada); }
        }

        private void RemoverAdministradoraQuandoDescricaoApagada()
        {
            // The PessoaDtoNull test ends the chain of callbacks. After removal, the person setter
            // writes an empty description again, this condition is then false, and nothing more is
            // removed.
            if (AdministradoraCartaoDescricao.IsNullOrEmpty() && AdministradoraCartao.IsNotNull() && AdministradoraCartao.IsNot<PessoaDtoNull>())
            {
                RemoverAdministradoraCartao();
            }
        }

        public Boolean AdministradoraCartaoVisivel
        {
            get { return GetProperty(() => AdministradoraCartaoVisivel); }
            set { SetProperty(() => AdministradoraCartaoVisivel, value); }
        }

        public void VerificarAdministradoraCartaoVisivel()
        {
            // Shown only for credit card, debit card, food voucher and meal voucher codes. It is
            // false while no species is selected.
            AdministradoraCartaoVisivel = EspeciePagamento.IsNotNull() && (EspeciePagamento.Codigo.Equals((Int32) EspeciePagamentoLookup.Cartao_Credito)
                || EspeciePagamento.Codigo.Equals((Int32) EspeciePagamentoLookup.Cartao_Debito)
                || EspeciePagamento.Codigo.Equals((Int32) EspeciePagamentoLookup.Vale_Alimentacao)
                || EspeciePagamento.Codigo.Equals((Int32) EspeciePagamentoLookup.Vale_Refeicao));

        }

        /// <summary>
        /// Administradora de cartão
        /// </summary>
        public PessoaDto AdministradoraCartao
        {
            get { return GetProperty(() => AdministradoraCartao); }
            // When the person is null or the null object, the description becomes empty; otherwise
            // it takes ToText, with null also turned into an empty string.
            set { SetProperty(() => AdministradoraCartao, value, () => AdministradoraCartaoDescricao = AdministradoraCartao.IsNull() || AdministradoraCartao.Is<PessoaDtoNull>() ? String.Empty : AdministradoraCartao.ToText.ToStringEmptyWhenNull()); }
        }

        public Boolean AdminstradoraInformada
        {
            get { return AdministradoraCartao.IsExactlyObject(); }
        }

        public SelecaoCommandParameter<ContaDto> ContaCommandParameter
        {
            get { return CadastrarConta(); }
        }

        private SelecaoCommandParameter<ContaDto> CadastrarConta()
        {
            ContaDto dto = new ContaDto();
            // The picked or newly created account is passed to SetarConta.
            SelecaoCommandParameter<ContaDto> contaCommandParameter = new SelecaoCommandParameter<ContaDto>("ContaFichaAdicionarView", SetarConta, true);

            // Resolves the account view model type by name at run time and builds it around an
            // empty ContaDto. If the type is not found, the parameter is sent without that view
            // model.
            Type tipo = Type.GetType(QualifiedNames.ContaViewModel);
            if (tipo != null)
            {
                contaCommandParameter.AdicionarParametro("ContaViewModel", Activator.CreateInstance(tipo, dto) as IViewModelPrincipal);
            }
            return contaCommandParameter;
        }

        public SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter
        {
            // Adds the picked cost center only when no item with the same CodigoUnico exists, then
            // selects it by CodigoUnico, so picking the same center twice leaves one entry.
            get { return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView", centroCusto => { if (!CentrosCusto.Existe(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico))) CentrosCusto.Adicionar(centroCusto); CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico)); }, true); }
        }

        public SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter
        {
            // Same add-if-missing-then-select rule as for cost centers, keyed by CodigoUnico.
            get { return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView", planoConta => { if (!PlanosConta.Existe(x => x.CodigoUnico.Equals(planoConta.CodigoUnico))) PlanosConta.Adicionar(planoConta); PlanosConta.Posicionar(x => x.CodigoUnico.Equals(planoConta.CodigoUnico)); }, true); }
        }

        private void SetarConta(ContaDto conta)
        {
            // Matches accounts by Id, so an account already in the list is selected without being
            // added again.
            if (Contas.All(x => x.Id != conta.Id)) Contas.Add(conta);
            PosicionarConta(conta);
        }

        private void PosicionarConta(ContaDto contaDto)
        {
            // The null-object account selects the first account, which is null when the list is
            // empty. Otherwise the account is matched by Id, giving null when no account matches.
            Conta = contaDto.Is<ContaDtoNull>() ? Contas.FirstOrDefault() : Contas.FirstOrDefault(x => x.Id.Equals(contaDto.Id));
        }

        private void PosicionarEspecie(Int32 codigoEspeciePagamento)
        {
            // Code 0 means no species was stored. For example, a DTO with code 0 selects the first
            // species of the filtered list, and the setter then recomputes the administrator
            // visibility.
            EspeciePagamento = codigoEspeciePagamento == 0 ? Especies.FirstOrDefault() : Especies.FirstOrDefault(x => x.Codigo.Equals(codigoEspeciePagamento));
        }

        /// <summary>
        /// Conta relacionada com a espécie de pagamento
        /// </summary>
        [Required(ErrorMessage = "O campo 'Conta' é obrigatório.")]
        public ContaDto Conta
        {
            get { return GetProperty(() => Conta); }
            set { SetProperty(() => Conta, value); }
        }

        /// <summary>
        /// Espécie de pagamento
        /// </summary>
        [Required(ErrorMessage = "O campo 'Espécie' é obrigatório.")]
        public EspeciePagamentoDisponivelPdv EspeciePagamento
        {
            get { return GetProperty(() => EspeciePagamento); }
            set { SetProperty(() => EspeciePagamento, value, VerificarAdministradoraCartaoVisivel); }   //Executa o método para verificar se a administradora de cartão deve estar visível
        }

        public ObservableCollection<ContaDto> Contas { get; protected set; }

        public ObservableCollection<EspeciePagamentoDisponivelPdv> Especies { get; protected set; }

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
        #endregion

        #region [Métodos]

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Contas = new ObservableCollection<ContaDto>(Dto.Contas);
            var especiesPagamento = new ObservableCollection<EspeciePagamentoDisponivelPdv>((new EspeciePagamentoValueObjectRepository()).EspeciesPagamentosDiponiveisPdv);
            Especies = new ObservableCollection<EspeciePagamentoDisponivelPdv>();
            // Leaves out credit and debit card reversal, cash and change, so these can never be
            // chosen here.
            Especies.AddRange(especiesPagamento.Where(x => x.Codigo != (int)EspeciePagamentoLookup.Estorno_Cartao_Credito && x.Codigo != (int)EspeciePagamentoLookup.Estorno_Cartao_Debito
                && x.Codigo != (int)EspeciePagamentoLookup.Dinheiro && x.Codigo != (int)EspeciePagamentoLookup.Troco));

            // Contas and Especies must be filled before these calls, because positioning searches
            // them.
            PosicionarConta(Dto.Conta);
            PosicionarEspecie(Dto.CodigoEspeciePagamento);

            PlanosConta = new Lista<PlanoContaDto>();
            PlanosConta.Adicionar(Dto.PlanosConta);

            // When no plan is stored, the principal outflow plan is selected.
            if (Dto.PlanoConta.Is<PlanoContaDtoNull>())
                PlanosConta.Posicionar(x => x.IsPrincipal && x.Tipo == TipoPlanoConta.Saida);
            else
                PlanosConta.Posicionar(x => x.CodigoUnico.Equals(Dto.PlanoConta.CodigoUnico));

            CentrosCusto = new Lista<CentroCustoDto>();
            CentrosCusto.Adicionar(Dto.CentrosCusto);
            // Selects the stored cost center by matching its CodigoUnico.
            CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(Dto.CentroCusto.CodigoUnico));

            // Assigned last; its setter callback fills AdministradoraCartaoDescricao from the
            // person.
            AdministradoraCartao = Dto.AdministradoraCartao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoEspecifico = dto as RelacaoEspecieContaDto;
            // Any DTO of another type is left untouched.
            if (dtoEspecifico.IsNull()) return;

            dtoEspecifico.Ativo = Ativo;
            dtoEspecifico.Conta = Conta;
            // Reading Codigo and Descricao needs a selected species, which the Required rule on
            // EspeciePagamento asks for.
            dtoEspecifico.CodigoEspeciePagamento = EspeciePagamento.Codigo;
            dtoEspecifico.DescricaoEspeciePagamento = EspeciePagamento.Descricao;
            // The current selection of each list is what gets saved, so a null selection is
            // written as null.
            dtoEspecifico.CentroCusto = CentrosCusto.ItemSelecionado;
            dtoEspecifico.PlanoConta = PlanosConta.ItemSelecionado;
            dtoEspecifico.AdministradoraCartao = AdministradoraCartao;

            // Passes the typed reference so that base updates apply to the same object.
            base.AtualizarDto(ref dtoEspecifico);
        }

        public IFormulario CriarFormulario()
        {
            return new RelacaoEspecieContaFormulario(Dto);
        }

        public String ToTituloLista()
        {
            return "Relações Espécie e Conta (PDV)";
        }

        public String ToTituloFicha()
        {
            return "Relação Espécie e Conta (PDV)";
        }

        public ICommand RemoverAdministradoraCommand { get; set; }

        #endregion

        #region [Dispose]

        public override void Dispose()
        {
            // These collections are created in ProjectedAsViewModel, so Dispose depends on that
            // method having run.
            Contas.Clear();
            Especies.Clear();
            PlanosConta.Dispose();
            CentrosCusto.Dispose();
            // Cleared through SetProperty after the lists have been disposed, so the disposed
            // lists are no longer referenced by these properties.
            PlanosConta = null;
            CentrosCusto = null;
            base.Dispose();
        }

        #endregion
    }
}
