/*
 * Edit-form state for an outgoing electronic invoice movement: seller, technician, agreement
 * (convenio), price table and the SNGPC loss date. Each of the first four properties writes its
 * value into MovimentacaoDto as soon as it changes, and the seller, technician and agreement each
 * also have a name text field. Erasing that text clears the linked person, and the person's name
 * is written back into the text when the person changes. Customer selection runs through
 * CallBackSetPropriedadePessoa, which checks overdue debt, offers a cashback donation and fills in
 * a default price table and seller. ProjectedAsViewModel loads the fields from the movement DTO,
 * and AtualizarDto writes them back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using static Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Services;
using Otus.Modulo.Movimentacoes.Resources;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
    public class NotaFiscalEletronicaSaidaViewModel : Base.ViewModels.NotaFiscalEletronicaViewModel<FinalidadeEmissaoNFe, INaturezaOperacaoSaida>
    {
        /// <summary>
        /// Leaves Dto.Tipo and the four remove commands unassigned, so those command properties
        /// stay null unless set from outside.
        /// </summary>
        public NotaFiscalEletronicaSaidaViewModel()
        {
        }

        /// <summary>
        /// Marks the movement as an outgoing electronic invoice and wires each remove command to
        /// its Pode* predicate as CanExecute.
        /// </summary>
        public NotaFiscalEletronicaSaidaViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {
            Dto.Tipo = TipoMovimentacao.NotaFiscalEletronicaSaida;
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
            RemoverVendedorCommand = new DelegateCommand(RemoverVendedor, PodeRemoverVendedor);
            RemoverTecnicoCommand = new DelegateCommand(RemoverTecnico, PodeRemoverTecnico);
            RemoverConvenioCommand = new DelegateCommand(RemoverConvenio, PodeRemoverConvenio);
        }

        private void RemoverVendedor()
        {
            // The permission check applies only when a real person (exact PessoaDto type, not a
            // null-object subtype) is set; a null result from VerificarPermissao means denied, and
            // the seller is kept.
            if (HelperObject.IsExactlyObject<PessoaDto>(Vendedor) && AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            // PessoaDtoNull is the null object for "no seller", so AoAlterarVendedor can still
            // read Nome without a null reference.
            Vendedor = new PessoaDtoNull();
        }

        private bool PodeRemoverVendedor()
        {
            // Enabled only when a seller object exists, it is not a VendedorDtoNull, and the user
            // holds PermitirIndicarGarcomNenhum.
            return HelperObject.IsNotNull(Vendedor) && !HelperObject.Is<VendedorDtoNull>(Vendedor) && DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>();
        }

        private void RemoverTecnico()
        {
            // Same permission gate as RemoverVendedor: clearing a real technician needs
            // PermitirRemoverTrocarVendedorTecnico.
            if (HelperObject.IsExactlyObject<PessoaDto>(Tecnico) && AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            Tecnico = new PessoaDtoNull();
        }

        private bool PodeRemoverTecnico()
        {
            return HelperObject.IsNotNull(Tecnico) && !HelperObject.Is<TecnicoDtoNull>(Tecnico);
        }

        private void RemoverConvenio()
        {
            // The agreement is cleared with no permission check, unlike seller and technician.
            Convenio = new PessoaDtoNull();
        }

        private bool PodeRemoverConvenio()
        {
            return HelperObject.IsNotNull(Convenio) && !HelperObject.Is<ConvenioDtoNull>(Convenio);
        }

        private bool PodeRemoverTabelaPreco()
        {
            return !HelperObject.Is<TabelaPrecoDtoNull>(TabelaPreco);
        }

        private void RemoverTabelaPreco()
        {
            TabelaPreco = new TabelaPrecoDtoNull();
            // Clearing the table also goes through VerificarRecalcularComNovaTabelaPreco, the same
            // step used after picking a table from the list.
            VerificarRecalcularComNovaTabelaPreco(TabelaPreco);
        }

        public ISelecaoCommandParameter TabelaPrecoCommandParameter
        {
            get
            {
                // Selecting a table from "TabelaPrecoListaView" assigns it first and then runs the
                // recalculation check with it. The setter alone only mirrors the value into the
                // DTO.
                return new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView",
                                                                   tabelaPreco =>
                                                                   {
                                                                       TabelaPreco = tabelaPreco;
                                                                       VerificarRecalcularComNovaTabelaPreco(tabelaPreco);
                                                                   });
            }
        }

        public ISelecaoCommandParameter TecnicoCommandParameter
        {
            get
            {
                // Picks a person from "PessoaListaView", filtered by ValidacaoTecnico; the
                // accepted person goes through SetarTecnico so its permission rule applies.
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SetarTecnico, ValidacaoTecnico);
            }
        }

        ValidateParameterPessoa<PessoaDto> ValidacaoTecnico
        {
            get
            {
                // Accepts a person only when Fisica.Tecnico is exactly TecnicoDto, so a
                // null-object technician record fails with Messages.CadastroTipoTecnico.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto => HelperObject.IsExactlyObject<TecnicoDto>(pessoaDto.Fisica.Tecnico), Messages.CadastroTipoTecnico,
                                                              TipoPessoaCadastro.Tecnico);
            }
        }

        private void SetarTecnico(PessoaDto tecnico)
        {
            // Asks for permission only when replacing a real technician with a different Id.
            // Re-selecting the same Id, or filling an empty (null-object) slot, is allowed without
            // a check.
            if (HelperObject.IsExactlyObject<PessoaDto>(Tecnico) && Tecnico.Id != tecnico.Id && AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            Tecnico = tecnico;
        }

        public PessoaDto Tecnico
        {
            get { return GetProperty(() => Tecnico); }
            // SetProperty calls AoAlterarTecnico only when the value actually changes.
            set { SetProperty(() => Tecnico, value, AoAlterarTecnico); }
        }

        private void AoAlterarTecnico()
        {
            // Keeps the DTO and the name field in step. Writing NomeTecnico in turn fires
            // RemoverTecnicoQuandoNomeApagado, which does nothing while the name is non-empty.
            MovimentacaoDto.TecnicoResponsavel = Tecnico;
            NomeTecnico = Tecnico.Nome;
        }

        public string NomeTecnico
        {
            get { return GetProperty(() => NomeTecnico); }

            // When the bound text is erased, RemoverTecnicoQuandoNomeApagado tries to clear the
            // technician as well.
            set { SetProperty(() => NomeTecnico, value, RemoverTecnicoQuandoNomeApagado); }
        }

        public ICommand PesquisarTecnicoCommand
        {
            get
            {
                // A new command instance is created on every read of this property.
                return new DelegateCommand<ICommand>(PesquisarTecnico);
            }
        }

        private async void PesquisarTecnico(ICommand navegarCommand)
        {
            // Searches by the typed name, restricted to technicians. The current technician's Id
            // is passed as idTodosTiposPesquisar, and the chosen person goes through SetarTecnico
            // and ValidacaoTecnico.
            await PesquisaPessoa.ExecutarAsync(
                       NomeTecnico,
                       TipoPessoaCadastro.Tecnico,
                       SetarTecnico,
                       parametro => navegarCommand.Execute(parametro),
                       validateParameterPessoa: ValidacaoTecnico,
                       idTodosTiposPesquisar: Tecnico?.Id);
        }

        private void RemoverTecnicoQuandoNomeApagado()
        {
            // Acts only when the text is empty and a technician is still set. When the clear below
            // succeeds, setting Tecnico to PessoaDtoNull writes its Nome back into the text, and
            // this check then stops any repeat.
            if (!HelperString.IsNullOrEmpty(NomeTecnico) || HelperObject.Is<PessoaDtoNull>(Tecnico))
                return;

            RemoverTecnico();

            // If the permission was refused, Tecnico is unchanged and the erased name must be put
            // back.
            if (HelperObject.Is<PessoaDtoNull>(Tecnico))
                return;

            NomeTecnico = Tecnico.Nome;

            // After 50 ms the change notification is raised again, so the view, which has just
            // pushed the empty text, picks up the restored name.
            DormirAsync(50, x => RaisePropertyChanged(() => NomeTecnico));
        }

        private void RemoverVendedorQuandoNomeApagado()
        {
            // Same flow as RemoverTecnicoQuandoNomeApagado, applied to the seller.
            if (!HelperString.IsNullOrEmpty(NomeVendedor) || HelperObject.Is<PessoaDtoNull>(Vendedor))
                return;

            RemoverVendedor();

            if (HelperObject.Is<PessoaDtoNull>(Vendedor))
                return;

            NomeVendedor = Vendedor.Nome;

            DormirAsync(50, x => RaisePropertyChanged(() => NomeVendedor));
        }

        public PessoaDto Convenio
        {
            get { return GetProperty(() => Convenio); }
            set
            {
                // The name field is derived through ObterNomeConvenio, which yields an empty
                // string for a missing or null-object agreement. That empty text then triggers
                // RemoverConvenioQuandoNomeApagado, which finds nothing to clear.
                SetProperty(() => Convenio, value, () =>
                 {
                     MovimentacaoDto.Convenio = Convenio;
                     NomeConvenio = ObterNomeConvenio();
                 });
            }
        }

        public string NomeConvenio
        {
            get { return GetProperty(() => NomeConvenio); }

            set { SetProperty(() => NomeConvenio, value, RemoverConvenioQuandoNomeApagado); }
        }

        private string ObterNomeConvenio()
        {
            if (HelperObject.IsNotNull(Convenio) && !HelperObject.Is<PessoaDtoNull>(Convenio))
                return Convenio.Nome;

            return string.Empty;
        }

        private void RemoverConvenioQuandoNomeApagado()
        {
            // Erasing the text clears a real agreement outright, because agreement removal has no
            // permission gate.
            if (HelperString.IsNullOrEmpty(NomeConvenio) && HelperObject.IsNotNull(Convenio) && HelperObject.IsNot<PessoaDtoNull>(Convenio))
                Convenio = new PessoaDtoNull();
        }

        private void SelecionouConvenio(PessoaDto convenio)
        {
            // Agreements whose discount type is ValorFixo are refused with a message, and the
            // current agreement stays as it was.
            if (convenio.Juridica.Convenio.TipoDesconto == TipoDescontoConvenio.ValorFixo)
            {
                DialogoFactory.MostrarDialogoConfirma("Tipo de convênio 'Valor fixo' não disponível nessa movimentação");
                return;
            }

            Convenio = convenio;
        }

        public ICommand PesquisarConvenioCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarConvenio);
            }
        }

        private async void PesquisarConvenio(ICommand navegarCommand)
        {
            // Unlike the seller and technician searches, no current Id is passed as
            // idTodosTiposPesquisar.
            await PesquisaPessoa.ExecutarAsync(NomeConvenio, TipoPessoaCadastro.Convenio, SelecionouConvenio, parametro => navegarCommand.Execute(parametro),
                                                                validateParameterPessoa: ValidacaoConvenio);
        }

        public PessoaDto Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            // AoAlterarVendedor runs only when the value changes, and it dereferences Vendedor, so
            // "none" must be a PessoaDtoNull rather than null.
            set { SetProperty(() => Vendedor, value, AoAlterarVendedor); }
        }

        private void AoAlterarVendedor()
        {
            MovimentacaoDto.VendedorResponsavel = Vendedor;
            NomeVendedor = Vendedor.Nome;
        }

        public string NomeVendedor
        {
            get { return GetProperty(() => NomeVendedor); }
            set { SetProperty(() => NomeVendedor, value, RemoverVendedorQuandoNomeApagado); }
        }

        public ICommand PesquisarVendedorCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarVendedor);
            }
        }

        private async void PesquisarVendedor(ICommand navegarCommand)
        {
            // The result goes through CallbackSetVendedor (the PIN step) rather than straight to
            // SetarVendedor.
            await PesquisaPessoa.ExecutarAsync(
                NomeVendedor,
                TipoPessoaCadastro.Vendedor,
                CallbackSetVendedor,
                parametro => navegarCommand.Execute(parametro),
                validateParameterPessoa: ValidacaoVendedor,
                idTodosTiposPesquisar: Vendedor?.Id);
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            // Only mirrors the value into the DTO. Callers that need item prices reconsidered call
            // VerificarRecalcularComNovaTabelaPreco themselves.
            set { SetProperty(() => TabelaPreco, value, () => { MovimentacaoDto.TabelaPreco = TabelaPreco; }); }
        }

        public ISelecaoCommandParameter ConvenioCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouConvenio, ValidacaoConvenio);
            }
        }

        ValidateParameterPessoa<PessoaDto> ValidacaoConvenio
        {
            get
            {
                // Accepts only legal entities whose Juridica.Convenio is exactly ConvenioDto.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto => HelperObject.IsExactlyObject<ConvenioDto>(pessoaDto.Juridica.Convenio), Messages.CadastroTipoConvenio,
                                                              TipoPessoaCadastro.Convenio);
            }
        }

        public ISelecaoCommandParameter VendedorCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", CallbackSetVendedor, ValidacaoVendedor);
            }
        }

        ValidateParameterPessoa<PessoaDto> ValidacaoVendedor
        {
            get
            {
                // Accepts only people whose Fisica.Vendedor is exactly VendedorDto.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto => HelperObject.IsExactlyObject<VendedorDto>(pessoaDto.Fisica.Vendedor), Messages.CadastroTipoVendedor,
                                                              TipoPessoaCadastro.Vendedor);
            }
        }

        public override ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa, bool validarVendavel = true)
        {
            // Because && binds tighter than ||, each filter accepts an item whose Id equals the
            // search text, whatever its type. It also accepts a non-package product that is
            // sellable (or when validarVendavel is false).
            if (DadosSistema.ConfiguracaoDto.Saida.EmiteDocumentoFiscalConjugado.Valor)
            {
                // In conjugated mode any service also passes, even one not marked Vendavel. For
                // example, with validarVendavel true, a non-sellable service is accepted here but
                // rejected by the filter below.
                return new ValidateParameter<ProdutoServicoEmpresaDto>(
                    x =>
                    x.ProdutoServico.Id.Equals(informacaoPesquisa) || (!validarVendavel || x.Vendavel)
                    && HelperObject.IsExactlyObject<ProdutoDto>(x.ProdutoServico.Produto) && x.ProdutoServico.Tipo != TipoProdutoServico.Pacote || HelperObject.IsExactlyObject<ServicoDto>(x.ProdutoServico.Servico),
                    Messages.CadastroTipoProdutoServico);
            }

            return new ValidateParameter<ProdutoServicoEmpresaDto>(
                x =>
                x.ProdutoServico.Id.Equals(informacaoPesquisa) || (!validarVendavel || x.Vendavel) &&
                HelperObject.IsExactlyObject<ProdutoDto>(x.ProdutoServico.Produto) &&
                x.ProdutoServico.Tipo != TipoProdutoServico.Pacote,
                Messages.CadastroTipoProduto);
        }

        /// <summary>
        /// Copied from and back to MovimentacaoDto in ProjectedAsViewModel and AtualizarDto; the
        /// setter alone does not touch the DTO.
        /// </summary>
        public DateTime DataHoraPerdaSngpc
        {
            get { return GetProperty(() => DataHoraPerdaSngpc); }
            set { SetProperty(() => DataHoraPerdaSngpc, value); }
        }

        /// <summary>
        /// Set in NaturezasOperacoesOnAlterouItemSelecionadoEvent from the pharmacy flag and the
        /// selected nature's IsSngpc.
        /// </summary>
        public bool MostrarDataHoraPerdaSngpc
        {
            get { return GetProperty(() => MostrarDataHoraPerdaSngpc); }
            set { SetProperty(() => MostrarDataHoraPerdaSngpc, value); }
        }

        protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter
        {
            get
            {
                // Checks run in order and the first match wins. A Suframa transfer nature requires
                // a non-blank Suframa number, and this validator is built without a
                // TipoPessoaCadastro argument.
                if (MovimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.TransferenciaEntreSuframa)
                    return new ValidateParameterPessoa<PessoaDto>(pessoaDto => !string.IsNullOrWhiteSpace(pessoaDto.Juridica.Suframa), Messages.CadastroTipoSuframa);

                // When the emission purpose code is 4, the person must have a real supplier
                // record.
                if (MovimentacaoDto.FinalidadeEmissaoNfe.Codigo == 4)
                    return new ValidateParameterPessoa<PessoaDto>(pessoaDto => !HelperObject.Is<FornecedorDtoNull>(pessoaDto.Fornecedor), Messages.CadastroTipoFornecedor, TipoPessoaCadastro.Fornecedor);

                // Otherwise the person must have an exact ClienteDto and must not be the
                // system-reserved consumer.
                return new ValidateParameterPessoa<PessoaDto>(
                pessoaDto =>
                HelperObject.IsExactlyObject<ClienteDto>(pessoaDto.Cliente) && !pessoaDto.ConsumidorReservadoSistema,
                Messages.CadastroTipoCliente, TipoPessoaCadastro.Cliente);
            }
        }

        protected override void NaturezasOperacoesOnAlterouItemSelecionadoEvent(object sender,
                                                                                NaturezaOperacaoDto naturezaOperacao)
        {
            base.NaturezasOperacoesOnAlterouItemSelecionadoEvent(sender, naturezaOperacao);

            // The person validator depends on the chosen nature of operation, so it is rebuilt for
            // the person detail view after every change.
            if (PessoaDetalheViewModel != null)
                PessoaDetalheViewModel.AtualizarValidateParameter(ValidatePessoaCommandParameter);

            MostrarDataHoraPerdaSngpc = DadosSistema.IsFarmacia && naturezaOperacao.IsSngpc;
        }

        protected override void CallBackSetPropriedadePessoa(PessoaDto pessoa)
        {
            // When a customer has overdue debt, two gates apply: a confirmation (only if
            // AlertarClienteInadimplente is on) and then the PermitirVenderParaInadimplente
            // permission. Failing either replaces the person with PessoaDtoNull and returns before
            // the base call.
            if (HelperObject.IsNot<ClienteDtoNull>(pessoa.Cliente) && pessoa.Cliente.ValorEmAtraso > 0)
            {
                if (DadosSistema.ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor &&
                    DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(pessoa.Cliente.AvisoValorEmAtraso, "Situação 1. Verifique!", false) != MessageBoxResult.OK)
                {
                    PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                    return;
                }

                if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida,
                        PermitirVenderParaInadimplente>() == null)
                {
                    PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                    return;
                }
            }

            // The donation offer appears only when the customer's cashback is positive, the
            // feature is on and the total exceeds the configured threshold. Answering with the
            // "Doar" option (MessageBoxResult.No) starts the donation.
            if (pessoa.Cliente.TotalCashback > 0 && DadosSistema.ConfiguracaoDto.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe.Valor &&
                pessoa.Cliente.TotalCashback > DadosSistema.ConfiguracaoDto.Saida.ValorEstipuladoSolicitarCashbackNfe.Valor &&
                DialogoFactory.MostrarDialogoConfirmarAnular(string.Format("O total de cashback do cliente é {0:C}.\n Para utilizá-lo informe o desconto na aba totalização.", pessoa.Cliente.TotalCashback), false, doar: "Doar") == MessageBoxResult.No)
            {
                var pessoas = DadosSistema.GetService().Canal<IPessoaModuleService, IEnumerable<PessoaDto>>(service => service.ObterPessoasReceptorasDoacaoCashBack());
                if (pessoas.Any())
                {
                    // A single recipient is used directly; with more than one, the user picks from
                    // a combo box, which may return null and skip the transfer.
                    var pessoaSelecionada = pessoas.Count() == 1 ? pessoas.FirstOrDefault() : DialogoFactory.MostrarDialogoComboBox("Selecione uma pessoa para doação do cashback", "Pessoas", pessoas, "Nome", true);
                    if (HelperObject.IsNotNull(pessoaSelecionada))
                    {
                        TransferirCashback(new TransferenciaCashbackDto()
                        {
                            PessoaDestinoReferencia = pessoaSelecionada,
                            PessoaOrigemReferencia = pessoa,
                            Valor = pessoa.Cliente.TotalCashback,
                            Doacao = true
                        });

                        // Sets the local cashback total to zero once TransferirCashback returns.
                        // That method shows its own message on failure and returns silently when
                        // permission is denied.
                        pessoa.Cliente.TotalCashback = 0;
                    }
                }
            }

            if (pessoa.Cliente.TotalCreditoDevolucoes > 0)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    string.Format("O total de crédito do cliente é {0:C}.\n Para utilizá-lo selecione a espécie 'Crédito loja' na aba pagamento.",
                                  pessoa.Cliente.TotalCreditoDevolucoes));
            }

            // A price table already chosen is kept. Otherwise the customer's table is used only if
            // it is active, so an inactive one leaves PessoaDtoNull's counterpart
            // TabelaPrecoDtoNull in place.
            if (HelperObject.Is<TabelaPrecoDtoNull>(TabelaPreco))
                TabelaPreco = pessoa.Cliente.TabelaPreco.Ativo ? pessoa.Cliente.TabelaPreco : new TabelaPrecoDtoNull();

            // The customer's reference seller is applied only while MovimentacaoDto.Versao is
            // TimeSpan.Zero, and it goes through SetarVendedor without the PIN step.
            if (!string.IsNullOrEmpty(pessoa.Cliente.VendedorReferencia) && this.MovimentacaoDto.Versao == TimeSpan.Zero)
            {
                ActionSetVendedor(pessoa.Cliente.VendedorReferencia, SetarVendedor);
            }
            else if (Dto.Numero.Equals(0) && HelperObject.Is<PessoaDtoNull>(Vendedor) && HelperObject.Is<PessoaDtoNull>(pessoa))
            {
                var vendedor = SolicitarVendedor();
                if (HelperObject.IsNotNull(vendedor))
                {
                    ActionSetVendedor(vendedor.Id, CallbackSetVendedor);
                }
                else
                {
                    Vendedor = new PessoaDtoNull();
                }
            }

            // The base receives the person only after all the steps above; the early returns in
            // the overdue branch skip it entirely.
            base.CallBackSetPropriedadePessoa(pessoa);
        }

        public void TransferirCashback(TransferenciaCashbackDto transferenciaCashbackDto)
        {
            try
            {
                // A null result from the permission check ends the method silently, with no
                // message.
                if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirTransferirCashback>() ==
                    null)
                    return;

                DadosSistema.GetService()
                            .Canal<IGestaoCashbackModuleService>(service =>
                                                                 service.TransferirCashback(transferenciaCashbackDto));
                DialogoFactory.MostrarDialogoConfirma("Doação de cashback realizada com sucesso");
            }
            catch (Exception ex)
            {
                // Service errors are shown to the user rather than thrown; the inner exception's
                // message is preferred when there is one.
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message);
            }
        }

        void CallbackSetVendedor(PessoaDto dto)
        {
            try
            {
                // Hands SetarVendedor to CallbackSetVendedorEx.ValidarPin as the action for this
                // person. Any exception is passed to ShowLastException with displayExecao false,
                // so it does not propagate.
                CallbackSetVendedorEx.ValidarPin(dto, () => SetarVendedor(dto));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, displayExecao: false, generateExecao: false);
            }
        }

        private void SetarVendedor(PessoaDto dto)
        {
            // Same rule as SetarTecnico: replacing a real seller with a different Id needs
            // PermitirRemoverTrocarVendedorTecnico.
            if (HelperObject.IsExactlyObject<PessoaDto>(Vendedor) && Vendedor.Id != dto.Id && AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            // An inactive person is stored as PessoaDtoNull, so the slot ends up empty rather than
            // holding the inactive seller.
            Vendedor = dto.Ativo ? dto : new PessoaDtoNull();
        }

        public override void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            Vendedor = dto.VendedorResponsavel;
            Tecnico = dto.TecnicoResponsavel;
            TabelaPreco = dto.TabelaPreco;
            // All returns true for an empty item list, so a referenced movement with no items
            // counts as calculated by the system.
            CalculadoPeloSistema = dto.Itens.All(x => x.CalculadoPeloSistema);
            base.SetarInformacoesMovimentacoesReferenciada(dto);
        }

        public override void ProjectedAsViewModel()
        {
            // The setters below also write each value back into MovimentacaoDto and refresh the
            // name fields. TabelaPreco set this way does not trigger a recalculation.
            TabelaPreco = MovimentacaoDto.TabelaPreco;
            Vendedor = MovimentacaoDto.VendedorResponsavel;
            Convenio = MovimentacaoDto.Convenio;
            Tecnico = MovimentacaoDto.TecnicoResponsavel;
            DataHoraPerdaSngpc = MovimentacaoDto.DataHoraPerdaSngpc;

            base.ProjectedAsViewModel();
        }

        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            // Parsed as (no items && transient) || the DTO flag. A new empty movement yields true,
            // while a saved movement with items takes the stored flag.
            CalculadoPeloSistema = !MovimentacaoDto.Itens.Any() && Dto.IsTransient() || MovimentacaoDto.CalculadoPeloSistema;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;
            // Any DTO that is not a MovimentacaoDto is left unchanged, and the base update is
            // skipped for it too.
            if (HelperObject.IsNull(movimentacaoDto))
                return;

            movimentacaoDto.TabelaPreco = TabelaPreco;
            movimentacaoDto.VendedorResponsavel = Vendedor;
            movimentacaoDto.Convenio = Convenio;
            movimentacaoDto.TecnicoResponsavel = Tecnico;
            movimentacaoDto.DataHoraPerdaSngpc = DataHoraPerdaSngpc;

            // The view-model fields are written before the base update runs.
            base.AtualizarDto(ref movimentacaoDto);
        }

        /// <summary>
        /// Assigned in the DTO constructor, with CanExecute bound to the matching Pode* method.
        /// </summary>
        public ICommand RemoverTabelaPrecoCommand { get; set; }
        public ICommand RemoverVendedorCommand { get; set; }
        public ICommand RemoverTecnicoCommand { get; set; }
        public ICommand RemoverConvenioCommand { get; set; }

        #region Override funções

        public override Type ObterTipoFormulario()
        {
            return typeof(NotaFiscalEletronicaSaidaFormulario);
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof(NotaFiscalEletronicaSaidaViewModel);
        }

        public override string FichaAtualizar
        {
            get { return "NotaFiscalEletronicaSaidaFichaAtualizarView"; }
        }

        public override int Modulo
        {
            get { return 42; }
        }

        public override int DireitoManter
        {
            get { return 10; }
        }

        public override bool PodeEditar
        {
            // The movement is editable only while its situation is Aguardando.
            get { return HelperObject.Is<Aguardando>(Situacao); }
        }

        public override string ToTituloFicha()
        {
            return HelperEnum.RetornarDescricao(TipoMovimentacao.NotaFiscalEletronicaSaida);
        }

        #endregion

        /// <summary>
        /// The price table is shown to users allowed the Gerencial, Administrador or
        /// AdministradorIndustria functions, or when additional module 24 is enabled.
        /// </summary>
        public bool MostrarTabelaPreco => DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(24);
    }
}
