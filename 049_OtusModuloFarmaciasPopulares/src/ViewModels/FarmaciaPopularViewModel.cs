/*
 * View model for a dispensing request form that binds a FarmaciaPopularDto to editable fields:
 * prescriber CRM and state, patient CPF, prescription date, responsible user and a list of
 * dispensed items. ProjectedAsViewModel must run first, because it creates the Ufs, Itens and
 * Usuarios lists that the commands, the stock check, AtualizarDto and Dispose all read.
 * Prescriber, patient and product are chosen through list views whose selection callbacks fill the
 * matching properties. A chosen product plus the typed quantities becomes a new item through
 * Adicionar. AtualizarDto copies the edited values back into the DTO. The Foco* flags are toggled,
 * not set, so that every flip sends a change notification the view can use to move focus.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Entities;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Repositories.Queries;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Services.WcfService;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Detail;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using Otus.Infraestrutura.Models.DadosSistema;
using System.Reactive.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Guards;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Queries;
using MelriRa.Infrastructure.Crosscutting.Dto.Aplicacao.CustomDto;
using MelriRa.Infrastructure.Crosscutting.Controller;
using MelriRa.Application.Main.Dto.Cadastros.Funcionarios;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Notifications;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Enum.PanelBiRelatorioCEAFs;
using MelriRa.Infrastructure.Crosscutting.BaseAdapter;
using Otus.Infraestrutura.Views.Detail;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ExceptionViewModel;

#endregion

namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class FarmaciaPopularViewModel : ViewModelAtivoBase<FarmaciaPopularDto>, IViewModelPrincipal, IViewModelTitulo
    {
        #region [ Construtores ]

        /// <summary>
        /// Creates no commands, so AdicionarCommand and RemoverCommand stay null on an instance
        /// built this way.
        /// </summary>
        public FarmaciaPopularViewModel()
        {
        }

        /// <summary>
        /// Each command is paired with a can-execute predicate, so the bound buttons enable
        /// themselves from the current selection and typed values.
        /// </summary>
        public FarmaciaPopularViewModel(FarmaciaPopularDto dto) : base(dto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);

            RemoverCommand = new DelegateCommand(Remover, PodeRemover);
        }

        #endregion

        #region [ Métodos Comandos ]

        private bool PodeAdicionar()
        {
            // A real product must be chosen, not the null-object placeholder, and both quantities
            // must be positive; because Adicionar resets QuantidadePrescrita to 0, the prescribed
            // quantity must be typed again for every item.
            return Medicamento.IsNot<ProdutoServicoEmpresaDtoNull>() && Quantidade > 0 && QuantidadePrescrita > 0;
        }

        private void Adicionar()
        {
            // Converts presentation units into basic units, and the presentation price into a
            // per-item value, using the same factor; e.g. Quantidade 2 and
            // QuantidadeUnidadeFarmacotecnica 30 give 60, and a price of 0.50 gives 15.00.
            var quantidadeBasica = Quantidade * Medicamento.ProdutoServico.Produto.QuantidadeUnidadeFarmacotecnica;
            var valorUnitarioVenda = PrecoUnitarioApresentacao * Medicamento.ProdutoServico.Produto.QuantidadeUnidadeFarmacotecnica;
            Itens.Adicionar(new ItemFarmaciaPopularDto
            {
                ProdutoServicoEmpresaReferencia = Medicamento.Id,
                CodigoBarra = Medicamento.ProdutoServico.Produto.CodigoBarras,
                Descricao = Medicamento.ProdutoServico.Descricao,
                QuantidadeDiariaPrescrita = QuantidadePrescrita,
                QuantidadeInformada = Quantidade,
                QuantidadeSolicitada = quantidadeBasica,
                ValorUnitarioVendaApresentacao = valorUnitarioVenda
            });

            // Resetting Medicamento first matters: the later Quantidade = 1 runs
            // ValidarQuantidade, which then returns early on the null object instead of checking
            // stock for the item just added.
            Medicamento = new ProdutoServicoEmpresaDtoNull();
            Quantidade = 1;
            PrecoUnitarioApresentacao = 0;
            QuantidadePrescrita = 0;
            InformacaoPesquisa = string.Empty;
            FocoInformacaoPesquisa = !FocoInformacaoPesquisa;
        }

        private bool PodeRemover()
        {
            // Guards against Itens being null before ProjectedAsViewModel has created the list.
            return Itens.IsNotNull() && Itens.PossuiItemSelecionado;
        }

        private void Remover()
        {
            // Focus goes back to the search box so the next product can be typed right away.
            Itens.Remover(Itens.ItemSelecionado);
            FocoInformacaoPesquisa = !FocoInformacaoPesquisa;
        }

        #endregion

        #region [ Usuario Principal ]
        
        /// <summary>
        /// Keys are user references written to UsuarioReferencia and values are display names; see
        /// ProjectedAsViewModel and AtualizarDto.
        /// </summary>
        public Lista<KeyValuePair<string, string>> Usuarios { get; set; }

        /// <summary>
        /// Not typed directly; UsuariosOnAlterouItemSelecionadoEvent copies the selected entry's
        /// value here, so the Required check fails while no user is selected.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Usuário' é obrigatório.")]
        public string Usuario
        {
            get { return GetProperty(() => Usuario); }
            set { SetProperty(() => Usuario, value); }
        }

        public bool FocoUsuario
        {
            get { return GetProperty(() => FocoUsuario); }
            set { SetProperty(() => FocoUsuario, value); }
        }

        #endregion

        #region [ Prescritor ] 

        /// <summary>
        /// A new parameter object is built on every read; it opens the person list and passes the
        /// pick through ValidacaoPrescritor before SelecionouPrescritor runs.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PrescritorCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPrescritor, ValidacaoPrescritor);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoPrescritor
        {
            get
            {
                // Accepts only people whose Fisica.Prescritor is exactly of type PrescritorDto;
                // any other object there is rejected with the message shown.
                return new ValidateParameterPessoa<PessoaDto>(dto => HelperObject.IsExactlyObject<PrescritorDto>(dto.Fisica.Prescritor),
                    "Selecione uma pessoa do tipo 'Prescritor'!", TipoPessoaCadastro.Prescritor);
            }
        }

        /// <summary>
        /// Fills the CRM and selects the state whose IBGE code matches the prescriber's, then after
        /// a 200 ms delay moves focus to the patient field.
        /// </summary>
        private void SelecionouPrescritor(PessoaDto pessoaDto)
        {
            PrescritorCrm = pessoaDto.Fisica.Prescritor.Numero;
            Ufs.Posicionar(x => x.CodigoIbge.Equals(pessoaDto.Fisica.Prescritor.Uf.CodigoIbge));
            DormirAsync(200, o => FocoPaciente = !FocoPaciente);
        }

        public ICommand PesquisarPrescritorCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarPrescritor); }
        }

        /// <summary>
        /// Searches by the CRM typed so far with the same validation the list selection uses;
        /// navegarCommand is handed over as the navigation callback. Being async void, any
        /// exception from the search is not returned to the caller.
        /// </summary>
        private async void PesquisarPrescritor(ICommand navegarCommand)
        {
            await Commands.PesquisaPessoa.ExecutarAsync(PrescritorCrm, TipoPessoaCadastro.Prescritor, SelecionouPrescritor,
                parametro => navegarCommand.Execute(parametro), validarUmRegistro: true, validacao: ValidacaoPrescritor);
        }

        public string PrescritorCrm
        {
            get { return GetProperty(() => PrescritorCrm); }
            set { SetProperty(() => PrescritorCrm, value); }
        }

        public Lista<UFDto> Ufs { get; set; }
        
        #endregion

        #region [ Paciente ] 

        public SelecaoCommandParameter<PessoaDto> PacienteCommandParameter
        {
            get
            {
                // The list selection stores the formatted CPF rather than the raw Cpf that the
                // validation checks.
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoaDto => PacienteCpf = pessoaDto.CpfCnpjFormatado, ValidacaoPaciente);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoPaciente
        {
            get
            {
                // People without a CPF are rejected, so PacienteCpf is only ever filled from a
                // person who has one.
                return new ValidateParameterPessoa<PessoaDto>(dto => !string.IsNullOrEmpty(dto.Cpf),
                    "A pessoa selecionada não possui documento do tipo 'CPF'!", TipoPessoaCadastro.Paciente);
            }
        }

        public ICommand PesquisarPacienteCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarPaciente); }
        }

        /// <summary>
        /// Same flow as PesquisarPrescritor, searching by the CPF typed so far and storing the
        /// formatted CPF on success.
        /// </summary>
        private async void PesquisarPaciente(ICommand navegarCommand)
        {
            await Commands.PesquisaPessoa.ExecutarAsync(PacienteCpf, TipoPessoaCadastro.Paciente, pessoaDto => PacienteCpf = pessoaDto.CpfCnpjFormatado,
                parametro => navegarCommand.Execute(parametro), validarUmRegistro: true, validacao: ValidacaoPaciente);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CPF do paciente' é obrigatório.")]
        public string PacienteCpf
        {
            get { return GetProperty(() => PacienteCpf); }
            set { SetProperty(() => PacienteCpf, value); }
        }

        public bool FocoPaciente
        {
            get { return GetProperty(() => FocoPaciente); }
            set { SetProperty(() => FocoPaciente, value); }
        }

        #endregion

        #region [ Dados Gerais ] 

        public DateTime DataPrescricao
        {
            get { return GetProperty(() => DataPrescricao); }
            set { SetProperty(() => DataPrescricao, value); }
        }

        /// <summary>
        /// Read only when a product is picked, to choose between the two price references; changing
        /// it afterwards does not reprice the product already chosen.
        /// </summary>
        public bool UtilizarPrecoUnitarioApresentacaoReferenciaBolsaFamilia
        {
            get { return GetProperty(() => UtilizarPrecoUnitarioApresentacaoReferenciaBolsaFamilia); }
            set { SetProperty(() => UtilizarPrecoUnitarioApresentacaoReferenciaBolsaFamilia, value); }
        }

        public bool ProgramaEspecialParaNaoMedicamento
        {
            get { return GetProperty(() => ProgramaEspecialParaNaoMedicamento); }
            set
            {
                // The product search parameter is re-raised because CriarValidacaoProduto chooses
                // its rule and message from this flag.
                SetProperty(() => ProgramaEspecialParaNaoMedicamento, value, () =>
                {
                    RaisePropertyChanged(() => PesquisarProdutoServicoCommandParameter);
                });
            }
        }

        #endregion

        #region [ Medicamento ] 

        [ValidAttribute]
        public Lista<ItemFarmaciaPopularDto> Itens { get; set; }

        public ISelecaoCommandParameter PesquisarProdutoServicoCommandParameter
        {
            get
            {
                // Rebuilt on every read with the current search text and a fresh validation. The
                // InformacaoPesquisa and ProgramaEspecialParaNaoMedicamento setters raise change
                // notifications so the view picks up the new object.
                return new SelecaoValidacaoInformacaoCommandParameter<ProdutoServicoEmpresaDto>(InformacaoPesquisa, "ProdutoServicoListaView",
                    produtoServicoDto =>
                    {
                        Medicamento = produtoServicoDto;
                        PrecoUnitarioApresentacao = UtilizarPrecoUnitarioApresentacaoReferenciaBolsaFamilia ? produtoServicoDto.ProdutoServico.Produto.Medicamento.PrecoUnitarioApresentacaoReferenciaBolsaFamilia : produtoServicoDto.ProdutoServico.Produto.PrecoUnitarioApresentacao;
                        // Setting the search text after Medicamento re-runs HabilitarQuantidade
                        // with both conditions met, which enables the quantity field before focus
                        // moves to it.
                        InformacaoPesquisa = produtoServicoDto.ToText;
                        DormirAsync(200, o => FocoQuantidade = !FocoQuantidade);
                    },
                    CriarValidacaoProduto());
            }
        }

        private ValidateParameter<ProdutoServicoEmpresaDto> CriarValidacaoProduto()
        {
            // The message mirrors the rule below. With the flag off and negative stock not
            // allowed, it is the medicine text followed by " e quantidade saldo positiva."
            var mensagem = ProgramaEspecialParaNaoMedicamento ? "Selecione um produto preço maior que zero" : "Selecione um produto do tipo 'Medicamento' com quantidade, preço da unidade farmacotécnica";
            mensagem += !ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor ? " e quantidade saldo positiva." : ".";
            if (ProgramaEspecialParaNaoMedicamento)
            {
                // In the special program any saleable product qualifies if it has a positive unit
                // factor and price, and positive stock unless negative stock is allowed.
                return new ValidateParameter<ProdutoServicoEmpresaDto>(dto => dto.Vendavel &&
                    dto.ProdutoServico.Produto.QuantidadeUnidadeFarmacotecnica > 0 && dto.ProdutoServico.Produto.PrecoUnitarioApresentacao > 0 &&
                    (ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor || dto.ProdutoEmpresa.Estoque.QuantidadeSaldo > 0),
                    mensagem);
            }
            // Otherwise the same checks apply, and in addition Produto.Medicamento must be exactly
            // of type MedicamentoDto.
            return new ValidateParameter<ProdutoServicoEmpresaDto>(dto => dto.ProdutoServico.Produto.Medicamento.IsExactlyObject<MedicamentoDto>() && dto.Vendavel &&
                dto.ProdutoServico.Produto.QuantidadeUnidadeFarmacotecnica > 0 && dto.ProdutoServico.Produto.PrecoUnitarioApresentacao > 0 &&
                (ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor || dto.ProdutoEmpresa.Estoque.QuantidadeSaldo > 0),
                mensagem);
        }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set
            {
                // Clearing or changing the text re-evaluates QuantidadeEnabled and republishes the
                // search parameter so the next search uses the new text.
                SetProperty(() => InformacaoPesquisa, value, () =>
                {
                    HabilitarQuantidade();
                    RaisePropertyChanged(() => PesquisarProdutoServicoCommandParameter);
                });
            }
        }

        public bool FocoInformacaoPesquisa
        {
            get { return GetProperty(() => FocoInformacaoPesquisa); }
            set { SetProperty(() => FocoInformacaoPesquisa, value); }
        }

        public bool FocoQuantidade
        {
            get { return GetProperty(() => FocoQuantidade); }
            set { SetProperty(() => FocoQuantidade, value); }
        }

        public ProdutoServicoEmpresaDto Medicamento
        {
            get { return GetProperty(() => Medicamento); }
            // Any product change re-evaluates whether the quantity field is enabled.
            set { SetProperty(() => Medicamento, value, HabilitarQuantidade); }
        }

        private void HabilitarQuantidade()
        {
            // Quantity is editable only when a real product is chosen and the search box still
            // shows text.
            QuantidadeEnabled = Medicamento.IsNot<ProdutoServicoEmpresaDtoNull>() && !string.IsNullOrEmpty(InformacaoPesquisa);
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            // Every change runs the stock check, including the resets done by Adicionar and
            // ProjectedAsViewModel.
            set { SetProperty(() => Quantidade, value, ValidarQuantidade); }
        }

        public bool QuantidadeEnabled
        {
            get { return GetProperty(() => QuantidadeEnabled); }
            set { SetProperty(() => QuantidadeEnabled, value); }
        }

        private void ValidarQuantidade()
        {
            // There is nothing to check when no product is chosen or when the configuration allows
            // negative stock.
            if (Medicamento.Is<ProdutoServicoEmpresaDtoNull>() || ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor)
                return;

            // Subtracts the presentation quantities already added for this product from its stock
            // balance; e.g. a balance of 10 and items of 4 and 3 leave 3, so typing 5 triggers the
            // warning.
            var quantidadeDisponivel = Medicamento.ProdutoEmpresa.Estoque.QuantidadeSaldo -
                                       Itens.Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(Medicamento.Id)).Sum(x => x.QuantidadeInformada);

            if (quantidadeDisponivel >= Quantidade)
                return;

            DialogoFactory.MostrarDialogoConfirma(string.Format("{0} atingiu estoque negativo!", Medicamento.ProdutoServico.Descricao));
            // Resetting through the property re-runs this check; with zero or more available it
            // returns at once, and PodeAdicionar stays false until a positive quantity is typed.
            Quantidade = 0;
        }

        public decimal PrecoUnitarioApresentacao
        {
            get { return GetProperty(() => PrecoUnitarioApresentacao); }
            set { SetProperty(() => PrecoUnitarioApresentacao, value); }
        }

        public decimal QuantidadePrescrita
        {
            get { return GetProperty(() => QuantidadePrescrita); }
            set { SetProperty(() => QuantidadePrescrita, value); }
        }

        #endregion

        #region [ Lista de Itens ]

        /// <summary>
        /// Kept in step with the list through ItensOnAlterouEvent.
        /// </summary>
        public int NumeroItens
        {
            get { return GetProperty(() => NumeroItens); }
            set { SetProperty(() => NumeroItens, value); }
        }

        /// <summary>
        /// True only when the DTO's authorization number has non-whitespace text.
        /// </summary>
        public bool MostrarAutorizacao
        {
            get { return GetProperty(() => MostrarAutorizacao); }
            set { SetProperty(() => MostrarAutorizacao, value); }
        }

        #endregion

        #region [ Commands ]

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }

        #endregion

        #region [ Dto X ViewModel ]

        /// <summary>
        /// Order matters here: lists are created before they are filled or positioned, and event
        /// handlers are attached before items are added so the counters and Usuario follow the
        /// initial data.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PrescritorCrm = Dto.PrescritorCrm;
            Ufs = new Lista<UFDto>();
            // States are listed sorted by abbreviation, and the one matching the DTO's
            // PrescritorUf is then selected.
            Ufs.Adicionar(UFValueObjectService.ObterDtos().OrderBy(x => x.Sigla));
            Ufs.Posicionar(x => x.Sigla.Equals(Dto.PrescritorUf));
            PacienteCpf = Dto.PacienteCpf;
            DataPrescricao = Dto.DataPrescricao;

            #region Itens 

            Itens = new Lista<ItemFarmaciaPopularDto>();
            Itens.AlterouEvent += ItensOnAlterouEvent;
            Itens.Adicionar(Dto.Itens);
            // Placed before Quantidade = 1 so the stock check skips the initial value.
            Medicamento = new ProdutoServicoEmpresaDtoNull();

            #endregion

            DataPrescricao = Dto.DataPrescricao;
            Quantidade = 1;
            NumeroItens = Itens.Numero;
            MostrarAutorizacao = !string.IsNullOrWhiteSpace(Dto.Autorizacao.NumeroAutorizacao);

            #region Usuario

            Usuarios = new Lista<KeyValuePair<string, string>>();
            Usuarios.AlterouItemSelecionadoEvent += UsuariosOnAlterouItemSelecionadoEvent;

            Usuarios.Adicionar(Dto.Usuarios);

            // Prefers the user whose name matches the logged-in user, then the DTO's
            // UsuarioReferencia key; a default KeyValuePair has a null Key, which marks "nothing
            // selected".
            Usuarios.Posicionar(a => a.Value.Equals(ConfiguracaoDto.Sistema.NomeUsuario));
            if (Usuarios.ItemSelecionado.Key == null)
            {
                Usuarios.Posicionar(a => a.Key.Equals(Dto.UsuarioReferencia));
            }

            if (Usuarios.ItemSelecionado.Key == null)
            {
                // When neither match is found, focus moves to the user field after 200 ms so a
                // user can be picked by hand.
                DormirAsync(200, o => FocoUsuario = !FocoUsuario);
            }

            #endregion
        }

        private void UsuariosOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, string> keyValuePair)
        {
            // Reads the list's current selection rather than the event argument.
            Usuario = Usuarios.ItemSelecionado.Value;
        }

        /// <summary>
        /// Does nothing for DTOs of another type. It copies the selected user key, the logged-in
        /// company's CNPJ, the selected state's abbreviation and the current item list before
        /// delegating to the base class.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is FarmaciaPopularDto))
                return;

            var farmaciaPopularDto = dto as FarmaciaPopularDto;
            farmaciaPopularDto.UsuarioReferencia = Usuarios.ItemSelecionado.Key;
            farmaciaPopularDto.EmpresaCnpj = ConfiguracaoDto.Sistema.EmpresaLogada.CpfCnpj;
            farmaciaPopularDto.DataPrescricao = DataPrescricao;
            farmaciaPopularDto.PacienteCpf = PacienteCpf;
            farmaciaPopularDto.PrescritorCrm = PrescritorCrm;
            farmaciaPopularDto.PrescritorUf = Ufs.ItemSelecionado.Sigla;
            farmaciaPopularDto.Itens = Itens.Itens;

            base.AtualizarDto(ref farmaciaPopularDto);
        }

        /// <summary>
        /// Uses the collection passed by the event, so the count matches the list after each
        /// change.
        /// </summary>
        private void ItensOnAlterouEvent(object sender, IEnumerable<ItemFarmaciaPopularDto> itemFarmaciaPopularDtos)
        {
            NumeroItens = itemFarmaciaPopularDtos.Count();
        }

        #endregion

        #region [ Titulos ]

        public string ToTituloLista()
        {
            return "Solicitações";
        }

        /// <summary>
        /// The form is built from the Dto held by the view model, which reflects edits only after
        /// AtualizarDto has run.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new FarmaciaPopularFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return "Solicitação";
        }

        #endregion

        #region [ Dispose ]

        /// <summary>
        /// Detaches the handlers added in ProjectedAsViewModel and disposes the lists created
        /// there; it needs those lists to exist, so it relies on projection having run.
        /// </summary>
        public override void Dispose()
        {
            Usuarios.AlterouItemSelecionadoEvent -= UsuariosOnAlterouItemSelecionadoEvent;
            Itens.AlterouEvent -= ItensOnAlterouEvent;
            Itens.Dispose();
            Ufs.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
