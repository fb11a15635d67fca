/*
 * Edits a service invoice movement: the DTO type is set to NotaFiscalServico, and the view-model
 * adds a price table, an execution date/time and a fiscal-document sub-view-model. Choosing or
 * removing a price table stores it and calls VerificarRecalcularComNovaTabelaPreco. Picking a
 * person runs CallBackSetPropriedadePessoa, which checks for overdue debt and permission, may
 * donate cashback, shows store credit and defaults the price table before deferring to the base
 * class. ProjectedAsViewModel loads the extra fields from MovimentacaoDto and AtualizarDto writes
 * them back. The remaining overrides name the form, module, right, title and editability rule.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Resources;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico
{
    public class NotaFiscalServicoViewModel : MovimentacaoViewModel
    {
        /// <summary>
        /// This constructor sets neither Dto.Tipo nor RemoverTabelaPrecoCommand.
        /// </summary>
        public NotaFiscalServicoViewModel() { }

        public NotaFiscalServicoViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {
            this.Dto.Tipo = TipoMovimentacao.NotaFiscalServico;

            // The command is enabled only while a real price table is selected.
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        private bool PodeRemoverTabelaPreco()
        {
            // TabelaPrecoDtoNull is the null object meaning that no price table is set.
            return !this.TabelaPreco.Is<TabelaPrecoDtoNull>();
        }

        private void RemoverTabelaPreco()
        {
            // It stores the null object instead of null, so later Is<TabelaPrecoDtoNull> checks
            // keep working, and then recalculates against the empty table.
            this.TabelaPreco = new TabelaPrecoDtoNull();
            this.VerificarRecalcularComNovaTabelaPreco(this.TabelaPreco);
        }

        #region Propriedades

        #region Commands Parameters

        public ISelecaoCommandParameter TabelaPrecoCommandParameter
        {
            get
            {
                // Each read returns a new parameter. When a table is picked in
                // "TabelaPrecoListaView", it is assigned and the movement is recalculated, the
                // same as removal.
                return new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", tabelaPreco =>
                {
                    this.TabelaPreco = tabelaPreco;
                    this.VerificarRecalcularComNovaTabelaPreco(tabelaPreco);
                }, true);
            }
        }

        #endregion Commands Parameters

        public bool Eletronica
        {
            get
            {
                // Read from the system configuration on every access and never cached, so
                // CalculadoPeloSistema follows that setting.
                return DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor;
            }
        }

        public DateTime DataHoraExecucao
        {
            get { return GetProperty(() => DataHoraExecucao); }
            set { SetProperty(() => DataHoraExecucao, value); }
        }

        public DocumentoFiscalViewModel DocumentoFiscalViewModel
        {
            get { return GetProperty(() => DocumentoFiscalViewModel); }
            set { SetProperty(() => DocumentoFiscalViewModel, value); }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set
            {
                // The callback mirrors the new table into MovimentacaoDto.TabelaPreco, so the DTO
                // stays in step even before AtualizarDto runs.
                SetProperty(() => TabelaPreco, value,
                    () =>
                    {
                        this.MovimentacaoDto.TabelaPreco = TabelaPreco;
                    });
            }
        }

        #endregion Propriedades

        #region Método Virtual

        /// <summary>
        /// The order matters: a rejected debtor resets the person to PessoaDtoNull and returns
        /// before the cashback, credit, price-table and base steps run.
        /// </summary>
        protected override void CallBackSetPropriedadePessoa(PessoaDto pessoa)
        {
            // Applies only to a real client, not the ClienteDtoNull object, with a positive
            // overdue amount.
            if (pessoa.Cliente.IsNot<ClienteDtoNull>() && pessoa.Cliente.ValorEmAtraso > 0)
            {
                if (DadosSistema.ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor)
                {
                    MessageBoxResult editarCliente = DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(pessoa.Cliente.AvisoValorEmAtraso, "Situação 1. Verifique!");

                    // Any answer other than OK clears the selected person.
                    if (editarCliente != MessageBoxResult.OK)
                    {
                        this.PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                        return;
                    }
                }

                // This permission check runs even after OK or when the alert is off. A null
                // result, read as permission not granted, clears the selection.
                if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
                {
                    this.PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                    return;
                }
            }

            // The conditions short-circuit, so the dialog appears only when cashback is positive,
            // the setting is on and cashback exceeds the configured value. For example, with a
            // limit of 50, a cashback of 80 prompts and 30 does not. The "Doar" button answers No,
            // which starts the donation.
            if (pessoa.Cliente.TotalCashback > 0
                && DadosSistema.ConfiguracaoDto.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe.Valor
                && pessoa.Cliente.TotalCashback > DadosSistema.ConfiguracaoDto.Saida.ValorEstipuladoSolicitarCashbackNfe.Valor
                && DialogoFactory.MostrarDialogoConfirmarAnular($"O total de cashback do cliente é {pessoa.Cliente.TotalCashback:C}.\n Para utilizá-lo informe o desconto na aba totalização.", false,
                    HorizontalAlignment.Center, "Doar") == MessageBoxResult.No)
            {
                var pessoaReceptoras = DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService, IEnumerable<PessoaDto>>(service => service.ObterPessoasReceptorasDoacaoCashBack());

                if (pessoaReceptoras.Any())
                {
                    // A single recipient is used without asking. With more than one, the user
                    // picks from a combo box, and the IsNotNull check covers the case where no
                    // person is returned.
                    var pessoaReceptora = pessoaReceptoras.Count() == 1 ? pessoaReceptoras.FirstOrDefault() : DialogoFactory.MostrarDialogoComboBox<PessoaDto>("Selecione uma pessoa para doação do cashback", "Pessoas", pessoaReceptoras, "Nome");

                    if (pessoaReceptora.IsNotNull())
                    {
                        TransferirCashback(new TransferenciaCashbackDto
                        {
                            PessoaDestinoReferencia = pessoaReceptora,
                            PessoaOrigemReferencia = pessoa,
                            Valor = pessoa.Cliente.TotalCashback,
                            Doacao = true
                        });

                        // Zeroes the cashback held on this person object once the donation has
                        // been requested.
                        pessoa.Cliente.TotalCashback = 0;
                    }
                }
            }

            if (pessoa.Cliente.TotalCreditoDevolucoes > 0)
            {
                // Only informs the user, and nothing is applied automatically.
                DialogoFactory.MostrarDialogoConfirma($"O total de crédito do cliente é {pessoa.Cliente.TotalCreditoDevolucoes:C}.\n Para utilizá-lo selecione a espécie 'Crédito loja' na aba pagamento.");
            }

            if (this.TabelaPreco.Is<TabelaPrecoDtoNull>())
            {
                // A price table already chosen is kept, otherwise the client's table is used when
                // Ativo. Going through the setter also updates MovimentacaoDto.
                this.TabelaPreco = pessoa.Cliente.TabelaPreco.Ativo ? pessoa.Cliente.TabelaPreco : new TabelaPrecoDtoNull();
            }

            base.CallBackSetPropriedadePessoa(pessoa);
        }

        public void TransferirCashback(TransferenciaCashbackDto transferenciaCashbackDto)
        {
            try
            {
                // Without permission the method returns silently, with no service call and no
                // message.
                if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirTransferirCashback>() == null)
                    return;

                DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IGestaoCashbackModuleService>(service =>
                {
                    service.TransferirCashback(transferenciaCashbackDto);
                });

                DialogoFactory.MostrarDialogoConfirma("Doação de cashback realizada com sucesso");
            }
            catch (Exception e)
            {
                // The inner exception message is preferred, because it usually holds the error
                // from the service call.
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message);
            }
        }

        public override void ProjectedAsViewModel()
        {
            this.TabelaPreco = this.MovimentacaoDto.TabelaPreco;

            // DateTime.MinValue is read as "never set", and a new movement starts at the current
            // time.
            this.DataHoraExecucao = this.MovimentacaoDto.DataHoraExecucao.Equals(DateTime.MinValue) ? DateTime.Now : this.MovimentacaoDto.DataHoraExecucao;

            this.DocumentoFiscalViewModel = new DocumentoFiscalViewModel(this.MovimentacaoDto);

            // The fiscal-document sub-view-model is projected before the base projection runs.
            this.DocumentoFiscalViewModel.ProjectedAsViewModel();

            base.ProjectedAsViewModel();
        }

        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            this.CalculadoPeloSistema = this.Eletronica;
        }

        #endregion Método Virtual

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            // Any other DTO type is ignored entirely, including the base update.
            if (movimentacaoDto.IsNull()) return;

            movimentacaoDto.TabelaPreco = this.TabelaPreco;
            movimentacaoDto.DataHoraExecucao = this.DataHoraExecucao;

            // The fiscal-document fields are written before the base class updates the rest.
            this.DocumentoFiscalViewModel.AtualizarDto(ref movimentacaoDto);

            base.AtualizarDto(ref movimentacaoDto);
        }

        protected override void CriarPessoaDetalheViewModel()
        {
            // Releases the previous detail view-model before creating a new one, so handlers do
            // not pile up.
            this.DisposePessoaDetalhe();

            this.PessoaDetalheViewModel = new PessoaDetalheViewModel(this.Dto.Pessoa, this.CallBackSetPropriedadePessoa, this.ValidatePessoaCommandParameter);
            this.PessoaDetalheViewModel.PropertyChanged += this.PessoaDetalheViewModelOnPropertyChanged;
            // The duplicating flag is passed before projection, so the projection can take it into
            // account.
            this.PessoaDetalheViewModel.SetarDuplicando(this.Duplicando);
            this.PessoaDetalheViewModel.ProjectedAsViewModel();
        }

        #region IMovimentacaoPadrao

        protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter
        {
            get
            {
                // Accepts a person only when its Cliente is exactly of type ClienteDto, otherwise
                // it shows Messages.CadastroTipoCliente.
                return new ValidateParameterPessoa<PessoaDto>(pessoaDto =>
                    pessoaDto.Cliente.IsExactlyObject<ClienteDto>(),
                    Messages.CadastroTipoCliente);
            }
        }

        public override ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa, bool validarVendavel = true)
        {
            // informacaoPesquisa and validarVendavel are not used here. An item passes only when
            // its ProdutoServico.Servico is exactly ServicoDto and Vendavel is true.
            return new ValidateParameter<ProdutoServicoEmpresaDto>(x =>
                x.ProdutoServico.Servico.IsExactlyObject<ServicoDto>()
                && x.Vendavel,
                Messages.CadastroTipoServico);
        }

        #endregion IMovimentacaoPadrao

        #region IMovimentacaoPadrao

        public override string FichaAtualizar
        {
            get { return "NotaFiscalServicoFichaAtualizarView"; }
        }

        public override int Modulo
        {
            get { return (int)TipoModulo.NotaFiscalServico; }
        }

        public override int DireitoManter
        {
            get { return (int)TipoDireito.NotaFiscalServicoManter; }
        }

        public override bool PodeEditar
        {
            // Editing is allowed only while the movement's situation is Aguardando.
            get { return this.Situacao.Is<Aguardando>(); }
        }

        public override Type ObterTipoFormulario()
        {
            return typeof(NotaFiscalServicoFormulario);
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof(NotaFiscalServicoViewModel);
        }

        public override string ToTituloFicha()
        {
            return TipoMovimentacao.NotaFiscalServico.RetornarDescricao();
        }

        #endregion
        public override void Dispose()
        {
            // Disposed before the base, which assumes ProjectedAsViewModel has already created it.
            this.DocumentoFiscalViewModel.Dispose();

            base.Dispose();
        }

        public ICommand RemoverTabelaPrecoCommand { get; set; }
        /// <summary>
        /// Shown to users who may run Gerencial, Administrador or AdministradorIndustria, or when
        /// the TabelaPreco additional module is present.
        /// </summary>
        public bool MostrarTabelaPreco { get { return DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional((int)TipoModulo.TabelaPreco); } }
    }
}
