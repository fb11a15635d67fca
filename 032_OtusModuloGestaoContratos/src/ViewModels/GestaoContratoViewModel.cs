/*
 * Edits a client's service contract. ProjectedAsViewModel copies a GestaoContratoDto into bindable
 * properties, the screen changes them through selection parameters, lookups and commands, and
 * AtualizarDto writes them back into a dto. Each selection parameter names a list view and carries
 * a callback that merges the picked item into the matching Lista and selects it. Several setters
 * run callbacks that write into Dto or into other properties, so the order of assignments during
 * projection decides which value survives. Contract services are held as child view models, and
 * each one removes itself through a delegate passed when it is created.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class GestaoContratoViewModel : ViewModelAtivoBase<GestaoContratoDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelSelecao
    {
        /// <summary>
        /// Raised by OnSelecionouEvent, which runs only from the ContratoMensal setter callback, so
        /// subscribers hear about changes to the monthly flag.
        /// </summary>
        public event EventHandler SelecionouEvent;
        #region Construtores

        public GestaoContratoViewModel() { }

        /// <summary>
        /// The three commands are created only in this constructor; the parameterless one leaves
        /// them unset.
        /// </summary>
        public GestaoContratoViewModel(GestaoContratoDto dto) : base(dto)
        {
            this.RemoverTipoContratoCommand = new DelegateCommand(this.RemoverTipoContrato);
            this.RemoverObjetoCommand = new DelegateCommand(this.RemoverObjeto);
            // The guard reads Servico each time it is checked, so whether the add command is
            // enabled follows whatever the service lookup or AdicionarServico last assigned.
            this.AdicionarServicoCommand = new DelegateCommand(this.AdicionarServico, () => this.Servico.IsExactlyObject());
        }

        #endregion Construtores

        #region Propriedades

        public PessoaDto Pessoa
        {
            get { return this.GetProperty(() => this.Pessoa); }
            // A changed person runs AoAlterarPessoa, which copies it into Dto.Pessoa, takes
            // DiaVencimentoFinanceiro from the person's DiaAcerto and rewrites NomePessoa from the
            // person's name.
            set { this.SetProperty(() => this.Pessoa, value, this.AoAlterarPessoa); }
        }

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            // A new parameter is built on every read. It pairs the person list view with the
            // ValidacaoPessoa rule and a callback that assigns Pessoa.
            get { return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoa => this.Pessoa = pessoa, this.ValidacaoPessoa); }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
        {
            get
            {
                // The rule passes only when Cliente satisfies IsExactlyObject and
                // ConsumidorReservadoSistema is false. The message, the Cliente type and the
                // alignment are passed along with it.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto =>
                    pessoaDto.Cliente.IsExactlyObject() && !pessoaDto.ConsumidorReservadoSistema, "Selecione um cadastro do tipo 'Cliente'!", TipoPessoaCadastro.Cliente, HorizontalAlignment.Center);
            }
        }

        public ICommand PesquisarPessoaCommand
        {
            get { return new DelegateCommand<ICommand>(this.PesquisarPessoa); }
        }

        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            // The text typed in NomePessoa is the search term, restricted to the Cliente type and
            // the same validation rule. The first callback assigns a returned person, and the
            // second forwards a parameter to the navigation command that the view passed in.
            await PesquisaPessoa.ExecutarAsync(this.NomePessoa, TipoPessoaCadastro.Cliente, pessoa =>
            {
                this.Pessoa = pessoa;
            }, parametro =>
            {
                navegarCommand.Execute(parametro);
            }, pessoaRetornada: true, validacao: this.ValidacaoPessoa);
        }

        private string ObterNomePessoa()
        {
            // Both a null reference and PessoaDtoNull count as no person and yield an empty name,
            // so AoAlterarPessoa also works after the person has been cleared.
            if (this.Pessoa.Is<PessoaDtoNull>() || this.Pessoa.IsNull())
                return string.Empty;

            return this.Pessoa.Nome;
        }

        /// <summary>Remove a <see cref="Pessoa"/> caso o <see cref="NomePessoa"/> esteja vazio.</summary>
        private void RemoverPessoaQuandoNomeApagado()
        {
            // Only a real person is cleared. Once Pessoa is already PessoaDtoNull nothing happens,
            // which ends the cycle: erasing the text sets PessoaDtoNull, AoAlterarPessoa then
            // writes an empty NomePessoa again, and this check leaves that null object in place.
            if (this.NomePessoa.IsNullOrEmpty() &&
                this.Pessoa.IsNotNull() && this.Pessoa.IsNot<PessoaDtoNull>())
            {
                this.Pessoa = new PessoaDtoNull();
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Pessoa' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string PessoaSelecionada
        {
            get
            {
                // The typed text is returned only while a real person is selected. Text typed
                // without picking a cadastro leaves this value empty, so the Required rule on this
                // property fails.
                if (!this.Pessoa.IsNull() && !this.Pessoa.Is<PessoaDtoNull>())
                    return this.NomePessoa;

                return string.Empty;
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Pessoa' é obrigatório.")]
        public string NomePessoa
        {
            get { return this.GetProperty(() => this.NomePessoa); }
            // Erasing the text clears Pessoa through RemoverPessoaQuandoNomeApagado. Any other
            // edit of the text leaves the selected Pessoa unchanged.
            set { this.SetProperty(() => this.NomePessoa, value, this.RemoverPessoaQuandoNomeApagado); }
        }

        /// <summary>Retorna se o campo 'Pessoa' foi informado.</summary>
        public bool ClienteInformado
        {
            // Depends only on the typed text, not on Pessoa. Its change notification is raised by
            // hand in AoAlterarPessoa because it has no setter.
            get { return !this.NomePessoa.IsNullOrEmpty(); }
        }

        public ProdutoServicoEmpresaDto Servico
        {
            get { return this.GetProperty(() => this.Servico); }
            // A changed service runs AoAlterarServico, which copies it into Dto.Servico and
            // refills ValorServicoSelecionado from its sale price.
            set { this.SetProperty(() => this.Servico, value, this.AoAlterarServico); }
        }

        public ISelecaoCommandParameter ServicoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", servico =>
                    {
                        // The delayed focus step inverts FocoNoValor instead of setting it to
                        // true. The value then always differs from the previous one, so the view
                        // is notified on every selection.
                        this.Servico = servico;
                        // A chamada do método abaixo foi realizada pois, ao utilizar o 'LookupEdit', a posição do curso será alterada no processo de pesquisa,
                        // ficando assim em campos anteriores ao do local da consulta.
                        // Para tentar resolver isso, é inserida um pequeno atraso, aguardando o todas os eventos pertinentes a pesquisa completem,
                        // depois disso o foco é retornado para o campo de mesmo local da consulta.
                        base.DormirAsync(100, x => this.FocoNoValor = !this.FocoNoValor);
                    },
                true);
            }
        }

        /// <summary>
        /// Holds one child view model per contract service. Each child is built with RemoverServico
        /// so it can take itself out of this list.
        /// </summary>
        public Lista<ServicosContratoViewModel> ServicosViewModel
        {
            get { return this.GetProperty(() => this.ServicosViewModel); }
            set { this.SetProperty(() => this.ServicosViewModel, value); }
        }

        public ObjetoDto Objeto
        {
            get { return this.GetProperty(() => this.Objeto); }
            set { this.SetProperty(() => this.Objeto, value); }
        }

        public ISelecaoCommandParameter ObjetoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<ObjetoDto>("ObjetoListaView", this.AoSelecionarObjeto, true);
            }
        }

        public long NumeroContrato
        {
            get { return this.GetProperty(() => this.NumeroContrato); }
            set { this.SetProperty(() => this.NumeroContrato, value); }
        }

        public DateTime DataInicial
        {
            get { return this.GetProperty(() => this.DataInicial); }
            set { this.SetProperty(() => this.DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return this.GetProperty(() => this.DataFinal); }
            set { this.SetProperty(() => this.DataFinal, value); }
        }

        public SelecaoCommandParameter<TipoContratoDto> TipoContratoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<TipoContratoDto>("TipoContratoListaView", tipoContrato =>
                {
                    // A picked type is added only when no entry has the same Id, and it is then
                    // selected by Id, so repeating a pick never duplicates it.
                    if (!this.TiposContrato.Existe(x => x.Id.Equals(tipoContrato.Id)))
                        this.TiposContrato.Adicionar(tipoContrato);

                    this.TiposContrato.Posicionar(x => x.Id.Equals(tipoContrato.Id));
                }, true);
            }
        }

        public TipoContratoDto TipoContrato
        {
            get { return this.GetProperty(() => this.TipoContrato); }
            set { this.SetProperty(() => this.TipoContrato, value); }
        }

        public Lista<TipoContratoDto> TiposContrato
        {
            get { return this.GetProperty(() => this.TiposContrato); }
            set { this.SetProperty(() => this.TiposContrato, value); }
        }

        public string Observacao
        {
            get { return this.GetProperty(() => this.Observacao); }
            set { this.SetProperty(() => this.Observacao, value); }
        }

        public string ContratoReferencia
        {
            get { return this.GetProperty(() => this.ContratoReferencia); }
            set { this.SetProperty(() => this.ContratoReferencia, value); }
        }

        public decimal ValorServicoSelecionado
        {
            get { return this.GetProperty(() => this.ValorServicoSelecionado); }
            set { this.SetProperty(() => this.ValorServicoSelecionado, value); }
        }

        public bool FocoNoValor
        {
            get { return this.GetProperty(() => this.FocoNoValor); }
            set { this.SetProperty(() => this.FocoNoValor, value); }
        }

        public bool ContratoMensal
        {
            get { return this.GetProperty(() => this.ContratoMensal); }
            // Each change raises SelecionouEvent. The flag also decides, in AtualizarDto, whether
            // FaturaFiscal is stored.
            set { this.SetProperty(() => this.ContratoMensal, value, this.OnSelecionouEvent); }
        }

        public bool FaturaFiscal
        {
            get { return this.GetProperty(() => this.FaturaFiscal); }
            set { this.SetProperty(() => this.FaturaFiscal, value); }
        }

        public Lista<PlanoContaDto> PlanosConta
        {
            get { return this.GetProperty(() => this.PlanosConta); }
            set { this.SetProperty(() => this.PlanosConta, value); }
        }

        public Lista<CentroCustoDto> CentrosCusto
        {
            get { return this.GetProperty(() => this.CentrosCusto); }
            set { this.SetProperty(() => this.CentrosCusto, value); }
        }

        /// <summary>
        /// A plain ObservableCollection rather than a Lista, so the current account lives in Conta.
        /// It is filled during projection and grows through SetarConta.
        /// </summary>
        public ObservableCollection<ContaDto> Contas { get; protected set; }

        [Required(ErrorMessage = "O campo 'Conta' é obrigatório.")]
        public ContaDto Conta
        {
            get { return this.GetProperty(() => this.Conta); }
            // Each change calls the virtual OnAlterouConta, including the change made by
            // PosicionarConta during projection.
            set { this.SetProperty(() => this.Conta, value, this.OnAlterouConta); }
        }

        public Lista<EspeciePagamentoDto> Especies
        {
            get { return this.GetProperty(() => this.Especies); }
            set { this.SetProperty(() => this.Especies, value); }
        }

        public Lista<PessoaDto> Tecnicos
        {
            get { return this.GetProperty(() => this.Tecnicos); }
            set { this.SetProperty(() => this.Tecnicos, value); }
        }

        /// <summary>
        /// Overwritten from the person's DiaAcerto whenever Pessoa changes. During projection the
        /// stored value is assigned afterwards and wins.
        /// </summary>
        public int DiaVencimentoFinanceiro
        {
            get { return this.GetProperty(() => this.DiaVencimentoFinanceiro); }
            set { this.SetProperty(() => this.DiaVencimentoFinanceiro, value); }
        }

        /// <summary>
        /// A plain auto-property, so setting it raises no notification. The visibility properties
        /// below read it each time they are evaluated.
        /// </summary>
        public bool Cancelado { get; set; }

        public bool Selecionado
        {
            get { return this.GetProperty(() => this.Selecionado); }
            set { this.SetProperty(() => this.Selecionado, value); }
        }

        public void Selecionar()
        {
            this.Selecionado = !this.Selecionado;
        }

        public void AdicionarServico()
        {
            // The service Id is stored as text through ToStringEmptyWhenNull, next to the service
            // itself and the price currently shown.
            var servicoDto =  new ServicoContratoDto
            {
                ProdutoServicoEmpresa = this.Servico,
                ProdutoServicoEmpresaReferencia = this.Servico.Id.ToStringEmptyWhenNull(),
                Valor = this.ValorServicoSelecionado
            };
            this.ServicosViewModel.Adicionar(this.ObterServicosViewModel(servicoDto));
            // Resetting Servico runs AoAlterarServico, which rewrites ValorServicoSelecionado from
            // the null object's price. The zero must therefore be assigned after this reset, or
            // the old price logic would decide the field.
            this.Servico = new ProdutoServicoEmpresaDtoNull();
            this.ValorServicoSelecionado = decimal.Zero;
        }

        private ServicosContratoViewModel ObterServicosViewModel(ServicoContratoDto servico)
        {
            return new ServicosContratoViewModel(servico, this.RemoverServico);
        }

        private void RemoverServico(object servicoViewModel)
        {
            // Called by a child view model with itself as the argument. The as cast turns any
            // other object into null before it reaches Remover.
            this.ServicosViewModel.Remover(servicoViewModel as ServicosContratoViewModel);
        }

        private void RemoverTipoContrato()
        {
            // Clears only the selection and keeps the type in the list. AtualizarDto then stores a
            // TipoContratoDtoNull.
            this.TiposContrato.ItemSelecionado = new TipoContratoDtoNull();
        }

        private void RemoverObjeto()
        {
            this.Objeto = new ObjetoDtoNull();
        }

        protected virtual void OnSelecionouEvent()
        {
            SelecionouEvent?.Invoke(this, EventArgs.Empty);
        }

        public SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView", centroCusto =>
                {
                    // Same merge-then-select rule as for contract types, but entries are matched
                    // by CodigoUnico.
                    if (!this.CentrosCusto.Existe(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico)))
                        this.CentrosCusto.Adicionar(centroCusto);

                    this.CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico));
                }, true);
            }
        }

        public SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView", planoConta =>
                {
                    // Matched by CodigoUnico, as for cost centres: no duplicates are added, and
                    // the picked plan becomes the selection.
                    if (!this.PlanosConta.Existe(x => x.CodigoUnico.Equals(planoConta.CodigoUnico)))
                        this.PlanosConta.Adicionar(planoConta);

                    this.PlanosConta.Posicionar(x => x.CodigoUnico.Equals(planoConta.CodigoUnico));
                }, true);
            }
        }

        public SelecaoCommandParameter<ContaDto> ContaCommandParameter
        {
            // Each read builds a fresh parameter through CadastrarConta.
            get { return this.CadastrarConta(); }
        }

        private SelecaoCommandParameter<ContaDto> CadastrarConta()
        {
            var conta = new ContaDto();
            // The account created on the form comes back through SetarConta.
            var parameter = new SelecaoCommandParameter<ContaDto>("ContaFichaAdicionarView", this.SetarConta, true);
            // The account view model type is resolved by name through reflection. When it
            // resolves, an instance built over a new ContaDto is attached as "ContaViewModel".
            // When it does not, the parameter opens the form without one.
            var contaViewModelType = Type.GetType(QualifiedNames.ContaViewModel);
            if (contaViewModelType != null)
                parameter.AdicionarParametro("ContaViewModel", (Activator.CreateInstance(contaViewModelType, conta)) as IViewModelPrincipal);

            return parameter;
        }

        private void SetarConta(ContaDto conta)
        {
            // An account is added only when no entry has its Id. PosicionarConta then selects it
            // by Id, or selects the first account when it is a ContaDtoNull.
            if (this.Contas.All(x => x.Id != conta.Id))
                this.Contas.Add(conta);

            this.PosicionarConta(conta);
        }

        public virtual void OnAlterouConta()
        {
        }

        /// <summary>Recupera to valor visível para o botão anexos.</summary>
        public bool ExibirAnexosVisivel
        {
            get { return this.Dto.Anexos.Any(); }
        }

        /// <summary>Recupera to valor visível para o botão 'imprimir'.</summary>
        public bool ImprimirVisivel
        {
            get { return this.Dto.PossuiConteudoParaImpressao; }
        }

        /// <summary>Recupera to valor visível para o botão 'cancelar'.</summary>
        public bool CancelarVisivel
        {
            get
            {
                // Hidden for cancelled contracts and for users without the cancel permission on
                // GestaoContrato.
                return !this.Cancelado && DadosSistema.VerificarPermissao<GestaoContrato, PermitirCancelarContrato>();
            }
        }

        /// <summary>Recupera to valor visível para o botão 'renovar'.</summary>
        public bool RenovarVisivel
        {
            get
            {
                return !this.Cancelado && DadosSistema.VerificarPermissao<GestaoContrato, PermitirRenovarContrato>();
            }
        }

        /// <summary>Recupera to valor visível para o botão 'imprimir fatura fiscal'.</summary>
        public bool ImprimirFaturaFiscalVisivel
        {
            get
            {
                // Besides not being cancelled and the permission check, the contract must have
                // FaturaFiscal set.
                return !this.Cancelado &&
                       DadosSistema.VerificarPermissao<GestaoContrato, PermitirGerarFaturaFiscal>() && this.FaturaFiscal;
            }
        }

        #endregion Propriedades

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            this.Ativo = this.Dto.Ativo;
            // Setting Pessoa here already fills NomePessoa and DiaVencimentoFinanceiro through
            // AoAlterarPessoa. The stored due day is assigned near the end and replaces the day
            // taken from the person.
            this.Pessoa = this.Dto.Pessoa;

            this.Tecnicos = new Lista<PessoaDto>();
            // A sentinel with Id "Nenhum" is placed first so that "no technician" can be chosen.
            // AtualizarDto turns it back into PessoaDtoNull. The selection is then matched by the
            // Id of the stored technician.
            this.Tecnicos.Adicionar(new PessoaDto { Nome = "Nenhum", Id = "Nenhum" });
            this.Tecnicos.Adicionar(this.Dto.Tecnicos);
            this.Tecnicos.Posicionar(x => x.Id.Equals(this.Dto.Tecnico.Id));

           
                this.ServicosViewModel = new Lista<ServicosContratoViewModel>();
                this.ServicosViewModel.Adicionar(this.Dto.Servicos.Select(this.ObterServicosViewModel));
           

            if (this.Dto.IsTransient())
            {
                // Sequencialmente define o número para um novo contrato.
                long servicoContrato = DadosSistema.GetService().Canal<IGestaoContratoModuleService, int>(s => s.ObterSequenciaContrato(DadosSistema.ConfiguracaoDto));

                this.NumeroContrato = servicoContrato + 1;
            }
            else
            {
                this.NumeroContrato = this.Dto.NumeroContrato;
            }

            this.DataInicial = this.Dto.DataInicial;
            this.DataFinal = this.Dto.DataFinal;

            this.ProjetarTiposContrato();
            this.Observacao = this.Dto.Observacao;
            // Assigning the stored flag raises SelecionouEvent when it differs from the current
            // value.
            this.ContratoMensal = this.Dto.ContratoMensal;
            this.FaturaFiscal = this.Dto.FaturaFiscal;
            this.ProjetarEspecies();
            // Contas must exist before PosicionarConta, which searches it to set Conta.
            this.Contas = new ObservableCollection<ContaDto>(this.Dto.Contas);
            this.PosicionarConta(this.Dto.Conta);

            this.PlanosConta = new Lista<PlanoContaDto>();
            this.PlanosConta.Adicionar(Dto.PlanosConta);
            // The stored plan is found again by CodigoUnico among the plans carried by the dto.
            // The cost-centre block below works the same way.
            this.PlanosConta.Posicionar(x => x.CodigoUnico.Equals(this.Dto.PlanoConta.CodigoUnico));

            this.CentrosCusto = new Lista<CentroCustoDto>();            
            this.CentrosCusto.Adicionar(Dto.CentrosCusto);
            this.CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(this.Dto.CentroCusto.CodigoUnico));


            this.Cancelado = this.Dto.Cancelado;
            this.DiaVencimentoFinanceiro = this.Dto.DiaVencimentoFinanceiro;
            this.Objeto = this.Dto.Objeto;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var gestaoContratoDto = dto as GestaoContratoDto;

            // When the target is not a GestaoContratoDto, nothing is copied and the base update is
            // skipped as well.
            if (gestaoContratoDto.IsNull())
            {
                return;
            }

            gestaoContratoDto.Ativo = this.Ativo;
            gestaoContratoDto.Pessoa = this.Pessoa;
            gestaoContratoDto.NumeroContrato = this.NumeroContrato;
            gestaoContratoDto.DataInicial = this.DataInicial;
            gestaoContratoDto.DataFinal = this.DataFinal;
            // IsNullUse supplies a TipoContratoDtoNull when the list has no selection.
            gestaoContratoDto.TipoContrato = this.TiposContrato.ItemSelecionado.IsNullUse(new TipoContratoDtoNull());
            gestaoContratoDto.Observacao = this.Observacao;

            // Select is deferred, so the dto's sequence reads the children's ServicoContrato when
            // it is enumerated, not at this point.
            gestaoContratoDto.Servicos = this.ServicosViewModel.Itens.Select(x => x.ServicoContrato);
            gestaoContratoDto.Tecnico = (this.Tecnicos.ItemSelecionado.Id.Equals("Nenhum")) ? (PessoaDto)new PessoaDtoNull() : this.Tecnicos.ItemSelecionado;

            gestaoContratoDto.EspeciePagamento = this.Especies.ItemSelecionado;
            gestaoContratoDto.Conta = this.Conta;
            gestaoContratoDto.CentroCusto = this.CentrosCusto.ItemSelecionado;
            gestaoContratoDto.PlanoConta = this.PlanosConta.ItemSelecionado;
            gestaoContratoDto.ContratoMensal = this.ContratoMensal;
            // The fiscal invoice flag is kept only for monthly contracts. For example,
            // ContratoMensal false with FaturaFiscal true stores false.
            gestaoContratoDto.FaturaFiscal = this.ContratoMensal && this.FaturaFiscal;
            gestaoContratoDto.Cancelado = this.Cancelado;
            gestaoContratoDto.DiaVencimentoFinanceiro = this.DiaVencimentoFinanceiro;
            gestaoContratoDto.Objeto = this.Objeto;

            base.AtualizarDto(ref gestaoContratoDto);
        }

        private void ProjetarTiposContrato()
        {
            this.TiposContrato = new Lista<TipoContratoDto>();
            this.TiposContrato.Adicionar(this.Dto.TiposContrato);

            // A stored null object selects a new TipoContratoDtoNull instead of searching the list
            // by Id.
            if (this.Dto.TipoContrato.Is<TipoContratoDtoNull>())
                this.TiposContrato.ItemSelecionado = new TipoContratoDtoNull();
            else
                this.TiposContrato.Posicionar(x => x.Id.Equals(this.Dto.TipoContrato.Id));
        }

        private void ProjetarEspecies()
        {
            // Species come from the value-object repository, are projected to DTOs and reordered.
            // With no stored species the first one is selected; otherwise the one with the same
            // Codigo is selected.
            var especies = EspeciePagamentoProjection.ProjectedAsCollectionDto(ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados).ToArray();
            this.Especies = new Lista<EspeciePagamentoDto>();
            this.Especies.Adicionar(this.OrdenarEspecies(especies));
            if (this.Dto.EspeciePagamento.Is<EspeciePagamentoDtoNull>())
                this.Especies.PosicionarNoPrimeiro();
            else
                this.Especies.Posicionar(x => x.Codigo == this.Dto.EspeciePagamento.Codigo);
        }

        private IEnumerable<EspeciePagamentoDto> OrdenarEspecies(IEnumerable<EspeciePagamentoDto> especies)
        {
            // Species are grouped by EspecieRecebimento.Codigo, and the groups are joined in the
            // order 1, 6, 8, 4, 12, 11, 9, 2, 3, 20, 21. Species with any other code are left out.
            // For example, codes 2, 1, 4, 7 become 1, 4, 2, and 7 is dropped.
            var especiesOrdenadas = especies.OrderBy(x => x.EspecieRecebimento.Codigo).ToListEmptyWhenNull();
            var dinheiro = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 1).ToList(); // dinheiro
            var cartaoCredito = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 2).ToList(); // cartão de crédito
            var chequeDataPre = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 3).ToList(); // Cheque data pré
            var chequeDataAto = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 4).ToList(); // cheque data ato
            var chequeContaVinculada = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 6).ToList(); // cheque conta vinculada
            var chequeRefeicao = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 8).ToList(); // cheque refeição
            var avistaSomente = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 12).ToList(); // avista somente
            var repasseAntecipado = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 11).ToList(); // repasse antecipado
            var promissoriaEntrada = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 9).ToList(); // promissora entrada
            var cartaoDebito = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 20).ToList(); // cartãoDebito entrada
            var cobrancaRecorrenciaGetNet = especiesOrdenadas.Where(x => x.EspecieRecebimento.Codigo == 21).ToList(); // cobrança recorrência

            var ordenado = dinheiro
                .Concat(chequeContaVinculada)
                .Concat(chequeRefeicao)
                .Concat(chequeDataAto)
                .Concat(avistaSomente)
                .Concat(repasseAntecipado)
                .Concat(promissoriaEntrada)
                .Concat(cartaoCredito)
                .Concat(chequeDataPre)
                .Concat(cartaoDebito)
                .Concat(cobrancaRecorrenciaGetNet);

            return ordenado;
        }

        /// <summary>
        /// Posiciona a <see cref="Conta"/> conforme parâmetro. Caso o parâmetro seja vazio
        /// posiciona a primeira <see cref="Conta"/>.
        /// </summary>
        /// <param name="contaDto"></param>
        private void PosicionarConta(ContaDto contaDto)
        {
            // FirstOrDefault yields null when Contas is empty or no account has the requested Id.
            // Conta's Required rule then reports the missing account.
            this.Conta = contaDto.Is<ContaDtoNull>() ?
            this.Contas.FirstOrDefault() :
            this.Contas.FirstOrDefault(x => x.Id.Equals(contaDto.Id));
        }

        public IFormulario CriarFormulario()
        {
            // Only a new contract gets the local-output plan and cost centre from DadosSistema.
            // This changes the same Dto that the form is built from, so saved contracts keep their
            // own values.
            PreencherPlanoContaECentroCustoSaidaLocal(this.Dto);

            return new GestaoContratoFormulario(this.Dto);
        }

        private void PreencherPlanoContaECentroCustoSaidaLocal(GestaoContratoDto dto)
        {
            if (!dto.IsTransient())
                return;

            dto.PlanoConta = DadosSistema.ObterPlanoContaSaidaLocal();
            dto.CentroCusto = DadosSistema.ObterCentroCustoSaidaLocal();
        }

        #endregion Métodos

        public DelegateCommand RemoverTipoContratoCommand { get; set; }

        public DelegateCommand RemoverObjetoCommand { get; set; }

        public DelegateCommand AdicionarServicoCommand { get; set; }

        public string ToTituloLista()
        {
            return "Gestão de contratos";
        }

        public string ToTituloFicha()
        {
            return "Gestão de contratos";

        }

        public override void Dispose()
        {
            // Contas is cleared, the Lista instances are disposed and their references dropped
            // before the base disposal. Setting Conta to null still runs OnAlterouConta when it
            // differed.
            this.Contas.Clear();
            this.PlanosConta.Dispose();
            this.CentrosCusto.Dispose();
            this.TiposContrato.Dispose();
            this.ServicosViewModel.Dispose();
            this.PlanosConta = null;
            this.CentrosCusto = null;
            this.TiposContrato = null;
            this.Conta = null;

            base.Dispose();
        }

        private void AoAlterarPessoa()
        {
            this.Dto.Pessoa = this.Pessoa;
            this.DiaVencimentoFinanceiro = this.Pessoa.DiaAcerto;

            // Assigning NomePessoa can run RemoverPessoaQuandoNomeApagado. A real person whose
            // name is empty, arriving after a non-empty name, is therefore replaced by
            // PessoaDtoNull.
            this.NomePessoa = this.ObterNomePessoa();
            base.RaisePropertyChanged(() => ClienteInformado);
        }

        private void AoAlterarServico()
        {
            // This also runs when AdicionarServico resets Servico to the null object, so the price
            // read here comes from that object.
            this.Dto.Servico = this.Servico;
            this.ValorServicoSelecionado = this.Servico.Preco.Venda.Valor.TruncarValor(4);
        }

        private void AoSelecionarObjeto(ObjetoDto objeto)
        {
            // Writes both the property and Dto.Objeto. RemoverObjeto sets only the property, and
            // AtualizarDto later copies Objeto into the dto.
            this.Objeto = objeto;
            this.Dto.Objeto = objeto;
        }
    }
}
