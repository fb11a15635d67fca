/*
 * Lets the user pick a client and a date range, then loads that client's relationship data into
 * the shared RelacionamentoClienteDto. A person can be chosen through a selection view or a name
 * search, both given the same ValidacaoPessoa check. Pessoa and NomePessoa keep each other in
 * step, so clearing the text drops the selection and choosing a person fills the text. Running
 * PesquisarCommand copies the person into the Dto, runs seven loads through the service channel
 * one after another, then raises SelecionouPessoaEvent. RemoverPessoaCommand resets the selection
 * and raises RemoveuPessoaEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class SelecaoClienteViewModel : ViewModelDtoBase<RelacionamentoClienteDto>
    {
        /// <summary>
        /// Set only by the Dto constructor, from DadosSistema.GetService; every data load goes
        /// through its Canal method.
        /// </summary>
        private readonly MelriRa.Infrastructure.Crosscutting.Interfaces.IWService _service;

        public event EventHandler<RelacionamentoClienteDto> SelecionouPessoaEvent;
        public event EventHandler<RelacionamentoClienteDto> RemoveuPessoaEvent;

        /// <summary>
        /// Leaves _service and both commands unassigned, unlike the Dto constructor.
        /// </summary>
        public SelecaoClienteViewModel() { }

        public SelecaoClienteViewModel(RelacionamentoClienteDto dto) : base(dto)
        {
            _service = DadosSistema.GetService();
            // PodePesquisar is the CanExecute check, so searching is blocked until a name is
            // present and the period is ordered.
            this.PesquisarCommand = new DelegateCommand(this.SetarPessoa, this.PodePesquisar);
            this.RemoverPessoaCommand = new DelegateCommand(this.RemoverPessoa);
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public bool PodePesquisar()
        {
            // Example: ProjectedAsViewModel assigns DataInicial = Now first and DataFinal = Now
            // afterwards, so DataInicial <= DataFinal holds and only an empty NomePessoa disables
            // the search; moving DataFinal before DataInicial also disables it.
            return !NomePessoa.IsNullOrEmpty() && DataInicial <= DataFinal;
        }

        public ICommand RemoverPessoaCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                // A new parameter is built on each read; selecting in the list assigns Pessoa,
                // which in turn fills NomePessoa.
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoa => Pessoa = pessoa, ValidacaoPessoa);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
        {
            get
            {
                // Accepts a person only when IsExactlyObject<ClienteDto> holds for its Cliente and
                // it is not ConsumidorReservadoSistema; otherwise the given message is used.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto =>
                            pessoaDto.Cliente.IsExactlyObject<ClienteDto>() && !pessoaDto.ConsumidorReservadoSistema,
                            "Selecione um cadastro do tipo 'Cliente'!");
            }
        }

        /// <summary>
        /// Indica se a pessoa está informada
        /// </summary>
        public bool ClienteInformado { get { return !String.IsNullOrEmpty(NomePessoa); } }

        /// <summary>
        /// Campo de texto, relacionado com filtro de pesquisa da pessoa selecionada
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Pessoa' é obrigatório.")]
        public string NomePessoa
        {
            get { return GetProperty(() => NomePessoa); }
            // The callback clears Pessoa when the text is erased; setting Pessoa to PessoaDtoNull
            // then writes an empty NomePessoa again, which is the same value and so does not
            // trigger the callback a second time.
            set { SetProperty(() => NomePessoa, value, this.RemoverPessoaQuandoNomeApagado); }
        }

        /// <summary>
        /// Obtém o nome da pessoa
        /// </summary>
        /// <returns>Valor atual ou vazio</returns>
        private string ObterNomePessoa()
        {
            // Both PessoaDtoNull and null count as no selection and yield an empty name.
            return !Pessoa.Is<PessoaDtoNull>() && !Pessoa.IsNull() ?
                Pessoa.Nome : string.Empty;
        }

        /// <summary>
        /// Remove a pessoa quando o nome estiver vazio/nulo
        /// </summary>
        private void RemoverPessoaQuandoNomeApagado()
        {
            // The extra checks avoid replacing a selection that is already empty, which would
            // raise change notifications for nothing.
            if (NomePessoa.IsNullOrEmpty() && Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        /// <summary>
        /// Propriedade de indica o valor referente a pessoa não selecionada
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Pessoa' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string PessoaSelecionada
        {
            get
            {
                // Example: typing "Ana" without picking a record leaves Pessoa empty, so this
                // returns an empty string and the Required attribute reports that the text does
                // not match a record.
                if (!Pessoa.IsNull() && !Pessoa.Is<PessoaDtoNull>())
                    return NomePessoa;

                return string.Empty;
            }
        }

        /// <summary>
        /// A new DelegateCommand is created on each read; the view passes its navigation command as
        /// the parameter.
        /// </summary>
        public ICommand PesquisarPessoaCommand { get { return new DelegateCommand<ICommand>(this.PesquisarPessoa); } }

        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            // Searches by the typed name for Cliente records, assigns the found person, or runs
            // navegarCommand with the search parameter to open a selection view, applying the same
            // ValidacaoPessoa check.
            await PesquisaPessoa.ExecutarAsync(
                NomePessoa,
                TipoPessoaCadastro.Cliente,
                pessoa => Pessoa = pessoa,
                parametro => navegarCommand.Execute(parametro),
                true,
                ValidacaoPessoa);

        }

        public PessoaDto Pessoa
        {
            get { return GetProperty<PessoaDto>(()=> Pessoa); }
            set
            {
                // The callback syncs NomePessoa with the new person and refreshes
                // ClienteInformado, which depends on that name.
                SetProperty(() => Pessoa, value,
                    () =>
                    {
                        this.NomePessoa = ObterNomePessoa();
                        RaisePropertyChanged(() => ClienteInformado);
                    });
            }
        }

        /// <summary>
        /// Remove a pessoa setando o valor padrão (null)
        /// </summary>
        private void RemoverPessoa()
        {
            // A new PessoaDtoNull instance differs from the current value, so the setter callback
            // clears NomePessoa.
            this.Pessoa = new PessoaDtoNull();

            RaisePropertiesChanged(() => NomePessoa, () => ClienteInformado);

            // Dto is passed as it stands; this method does not change Dto.Pessoa.
            OnRemoveuPessoaEvent(Dto);
        }

        /// <summary>
        /// Seta a pessoa na entidade de dados Dto e busca os dados do cliente
        /// </summary>
        private async void SetarPessoa()
        {
            // The loader stays visible while the seven requests below run one after another, each
            // filling its own part of Dto; their return values are not used here.
            LoaderProcessoService.MostrarLoader("Processando...");

            // Dto.Pessoa is set before the loads so subscribers of the later event see the person
            // with its data.
            this.Dto.Pessoa = this.Pessoa;

            //Busca os agendamentos
            await this.ObterAgendamentos();

            //Busca os Financeiros
            await this.ObterFinanceiro();

            //Busca o histórico de contas a receber por pessoa pelo sistema
            await this.ObterHistoricoContasReceber();

            //Busca o histórico de contas a pagar por pessoa pelo sistema
            await this.ObterHistoricoContasPagar();

            //Busca o contratos da pessoa
            await this.ObterContratos();

            //Busca o estoque acumulado de produtos da pessoa
            await this.ObterEstoqueAcumuladoProdutos();

            //Busca o histórico de movimentações da pessoa
            await this.ObterHistoricoMovimentacoes();

            // Raised only after every load has finished, so handlers receive a fully populated
            // Dto.
            OnSelecionouPessoaEvent(Dto);

            LoaderProcessoService.EsconderLoader();
        }

        /// <summary>
        /// Queries schedules for Pessoa.Id in the DataInicial to DataFinal period and stores them
        /// in Dto.Agendamentos.
        /// </summary>
        private async Task<IEnumerable<MelriRa.Application.Main.Dto.Auxiliares.Agendamentos.AgendamentoDto>> ObterAgendamentos()
        {
            var agendamentos =
                await _service
                    .Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Auxiliares.Agendamentos.AgendamentoDto>>>(
                        service => service.PesquisarPorPessoa(DataInicial, DataFinal, Pessoa.Id));

            Dto.Agendamentos = agendamentos;

            return Dto.Agendamentos;
        }

        /// <summary>
        /// Obtém os contratos da pessoa pelo serviço
        /// </summary>
        protected async Task<IEnumerable<GestaoContratoDto>> ObterContratos()
        {
            var contratos =
                await _service
                    .Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<GestaoContratoDto>>>(
                        service => service.ObterContratosPorPessoa(Pessoa.Id, DataInicial, DataFinal.ToFinalDia()));

            Dto.Contratos = contratos;

            return Dto.Contratos;
        }

        /// <summary>
        /// Obtém os dados de estoque acumulado de produtos
        /// </summary>
        private async Task ObterEstoqueAcumuladoProdutos()
        {
            // Only HistoricoAcumuladoProduto is copied from the returned object; its other fields
            // are ignored.
            var relacionamentoCliente = await _service.Canal<IRelacionamentoClienteModuleService, Task<RelacionamentoClienteDto>>(service => service.ObterEstoqueAcumuladoProdutos(Pessoa.Id, DataInicial, DataFinal));

            Dto.HistoricoAcumuladoProduto = relacionamentoCliente.HistoricoAcumuladoProduto;
        }


        /// <summary>
        /// Obtém os dados do financeiro
        /// </summary>
        private async Task ObterFinanceiro()
        {
            var relacionamentoCliente = await _service.Canal<IRelacionamentoClienteModuleService, Task<RelacionamentoClienteDto>>(service => service.ObterEstoqueAcumuladoProdutos(Pessoa.Id, DataInicial, DataFinal));

            // Copies the credit and payable/receivable totals into Dto, then records the period
            // used so consumers know which range they cover.
            Dto.LimiteCredito = relacionamentoCliente.LimiteCredito;
            Dto.ValorAtrasado = relacionamentoCliente.ValorAtrasado;
            Dto.ValorPagar = relacionamentoCliente.ValorPagar;
            Dto.ValorPagarAtrasado = relacionamentoCliente.ValorPagarAtrasado;
            Dto.ValorPago = relacionamentoCliente.ValorPago;
            Dto.ValorReceberCorrigido = relacionamentoCliente.ValorReceberCorrigido;
            Dto.ValorRecebido = relacionamentoCliente.ValorRecebido;
            Dto.SaldoLimiteCredito = relacionamentoCliente.SaldoLimiteCredito;
            Dto.DataInicial = DataInicial;
            Dto.DataFinal = DataFinal;
        }

        /// <summary>
        /// Obtém o histórico de contas a receber por pessoa
        /// </summary>
        protected async Task<IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto>> ObterHistoricoContasReceber()
        {
            // Uses the receivables service contract; ObterHistoricoContasPagar calls the same
            // method name on the payables contract.
            var historicos = 
                await _service
                    .Canal<IRecebimentoModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto>>>(
                        service => service.ObterHistoricosParcelaPessoaPorPeriodo(Pessoa.Id, DataInicial, DataFinal.ToFinalDia()));

            Dto.HistoricoRecebimentos = historicos;

            return Dto.HistoricoRecebimentos;
        }

        /// <summary>
        /// Obtém o histórico de contas a pagar por pessoa
        /// </summary>
        protected async Task<IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto>> ObterHistoricoContasPagar()
        {
            var historicos =
                await _service
                    .Canal<IPagamentoModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto>>>(
                        service => service.ObterHistoricosParcelaPessoaPorPeriodo(Pessoa.Id, DataInicial, DataFinal.ToFinalDia()));

            // Stored separately from HistoricoRecebimentos, so the two histories never overwrite
            // each other.
            Dto.HistoricoPagamentos = historicos;

            return Dto.HistoricoPagamentos;
        }

        /// <summary>
        /// Obtém o histórico de movimentações da pessoa
        /// </summary>
        protected async Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricoMovimentacoes()
        {
            var historicos =
                await _service
                    .Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<HistoricoMovimentacaoPessoaDto>>>(
                        service => service.ObterHistoricosMovimentacaoPessoa(Pessoa.Id, DataInicial, DataFinal.ToFinalDia()));

            // Movement history for the same person and period, via the relationship service.
            Dto.HistoricoMovimentacoes = historicos;

            return Dto.HistoricoMovimentacoes;
        }

        /// <summary>
        /// Dispara o evento ao selecionar a pessoa e carregar seus dados
        /// </summary>
        protected virtual void OnSelecionouPessoaEvent(RelacionamentoClienteDto e)
        {
            // With no subscribers the null-conditional makes this a no-op.
            SelecionouPessoaEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Dispara o evento ao remover a pessoa
        /// </summary>
        protected virtual void OnRemoveuPessoaEvent(RelacionamentoClienteDto e)
        {
            // With no subscribers the null-conditional makes this a no-op.
            RemoveuPessoaEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Ao projetar a tela
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Both dates start at the current moment, giving an initial period that is a single
            // instant until the user edits it.
            DataInicial = DateTime.Now;
            DataFinal = DateTime.Now;
        }

        /// <summary>
        /// Always true, so the Required attributes on NomePessoa and PessoaSelecionada do not
        /// affect this property.
        /// </summary>
        public override bool Valido { get { return true; } }
    }
}
