/*
 * Manages the salesperson, price table and priority list of a sales-type document, on top of the
 * forecast document view model. The TabelaPreco and Vendedor setters write each change straight
 * into MovimentacaoDto. ProjectedAsViewModel loads these values from that DTO, and AtualizarDto
 * copies them back onto a given DTO before handing off to the base. Choosing a customer can block
 * on overdue balances and can fill in a default price table and salesperson. Choosing a
 * salesperson goes through a PIN check and a permission check, and may be copied to items that
 * have no salesperson.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

using Modulo.Movimentacoes.Resources;

using DevExpress.Mvvm;

using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using Otus.Infraestrutura.Views.PessoaView;

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;

using MelriRa.Application.Core.Projections.AuxiliaresProjection;
#endregion

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class DocumentoAuxiliarVendaViewModel : DocumentoAuxiliarPrevisaoViewModel
    {
        #region Construtor

        /// <summary>
        /// Leaves RemoverTabelaPrecoCommand and RemoverVendedorCommand unassigned, so both stay
        /// null.
        /// </summary>
        protected DocumentoAuxiliarVendaViewModel()
        {
        }

        protected DocumentoAuxiliarVendaViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
            // Each command is paired with a predicate that enables it only while there is
            // something to remove.
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
            RemoverVendedorCommand = new DelegateCommand(RemoverVendedor, PodeRemoverVendedor);
        }

        #endregion

        #region Comandos

        private bool PodeRemoverVendedor()
        {
            // Enabled only when a salesperson is set and the user holds
            // PermitirIndicarGarcomNenhum for MovimentacaoSaida.
            return !Vendedor.Is<PessoaDtoNull>() && DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>();
        }

        private void RemoverVendedor()
        {
            // Removing a real PessoaDto needs authorization; a null result from VerificarPermissao
            // aborts the removal and leaves Vendedor unchanged.
            if (Vendedor.IsExactlyObject<PessoaDto>())
            {
                if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                    return;
            }

            // Assigning runs AoAlterarVendedor, which clears MovimentacaoDto.VendedorResponsavel
            // too. This happens before the dialog, so answering No still removes the header
            // salesperson.
            Vendedor = new PessoaDtoNull();

            if (!MovimentacaoDto.Itens.Any())
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Deseja remover o vendedor de todos os produtos lançados?", false) != MessageBoxResult.Yes)
                return;

            // Taxa items keep their salesperson. Every other item that has one loses it and has
            // its commission reset to 0.
            foreach (ItemDto item in MovimentacaoDto.Itens.Where(item => !item.VendedorResponsavel.Is<PessoaDtoNull>() && item.ProdutoServico.Tipo != TipoProdutoServico.Taxa))
            {
                item.VendedorResponsavel = new PessoaDtoNull();
                item.PercentualComissao = 0;
            }
        }

        public ICommand RemoverVendedorCommand { get; set; }

        private void RemoverTabelaPreco()
        {
            TabelaPreco = new TabelaPrecoDtoNull();

            // Re-evaluates item prices against the now empty table, the same step used when a
            // table is picked.
            VerificarRecalcularComNovaTabelaPreco(TabelaPreco);
        }

        private bool PodeRemoverTabelaPreco()
        {
            return !TabelaPreco.Is<TabelaPrecoDtoNull>();
        }

        public ICommand RemoverTabelaPrecoCommand { get; set; }

        #endregion

        #region CommandParameters

        public virtual SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter
        {
            get
            {
                // A new parameter is built on each read. The callback assigns the picked table,
                // whose setter mirrors it into the DTO, and then rechecks pricing.
                return new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", tabelaPreco =>
                                                                                            {
                                                                                                TabelaPreco = tabelaPreco;
                                                                                                VerificarRecalcularComNovaTabelaPreco(tabelaPreco);
                                                                                            }, true);
            }
        }

        public ISelecaoCommandParameter VendedorCommandParameter
        {
            // Picks go through ValidacaoVendedor first and then CallbackSetVendedor, so the PIN
            // check applies to list selections.
            get { return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", CallbackSetVendedor, ValidacaoVendedor); }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoVendedor
        {
            // A person is accepted only if Fisica.Vendedor is exactly a VendedorDto; otherwise
            // Messages.CadastroTipoVendedor is reported.
            get { return new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Fisica.Vendedor.IsExactlyObject<VendedorDto>(), Messages.CadastroTipoVendedor, TipoPessoaCadastro.Vendedor); }
        }

        protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter
        {
            // Accepts a person who has an exact ClienteDto, or the reserved system consumer.
            get { return new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Cliente.IsExactlyObject<ClienteDto>() || pessoaDto.ConsumidorReservadoSistema, Messages.CadastroTipoCliente, TipoPessoaCadastro.Cliente); }
        }

        #endregion

        #region Properties

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value, () => MovimentacaoDto.TabelaPreco = TabelaPreco); }
        }

        public PessoaDto Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            set { SetProperty(() => Vendedor, value, AoAlterarVendedor); }
        }

        private void AoAlterarVendedor()
        {
            MovimentacaoDto.VendedorResponsavel = Vendedor;
            // Setting NomeVendedor here fires RemoverVendedorQuandoNomeApagado. That handler
            // returns at once when the name is non-empty or Vendedor is the null object.
            NomeVendedor = Vendedor.Nome;
        }

        public string NomeVendedor
        {
            get { return GetProperty(() => NomeVendedor); }
            set { SetProperty(() => NomeVendedor, value, RemoverVendedorQuandoNomeApagado); }
        }

        private void RemoverVendedorQuandoNomeApagado()
        {
            // Acts only when the user has blanked the name while a real salesperson is still set.
            if (!NomeVendedor.IsNullOrEmpty() || Vendedor.Is<PessoaDtoNull>())
                return;

            RemoverVendedor();

            // Vendedor is still set when the permission check refused the removal, so the old name
            // is put back.
            if (Vendedor.Is<PessoaDtoNull>())
                return;

            NomeVendedor = Vendedor.Nome;

            // Raises the change again after a 50 ms delay, so the view redisplays the restored
            // name instead of the blank text.
            DormirAsync(50, x => RaisePropertyChanged(() => NomeVendedor));
        }

        public ICommand PesquisarVendedorCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarVendedor); }
        }

        private async void PesquisarVendedor(ICommand navegarCommand)
        {
            // Searches using the typed name, excludes the current salesperson's Id, and sends
            // results through the same validation and callback as list selection.
            await PesquisaPessoa.ExecutarAsync(NomeVendedor, TipoPessoaCadastro.Vendedor, CallbackSetVendedor, parametro => navegarCommand.Execute(parametro), true,
                                                ValidacaoVendedor, idsIgnorados: Vendedor?.Id);
        }

        public Lista<CodigoDescricaoDto> Prioridades
        {
            get { return GetProperty(() => Prioridades); }
            set { SetProperty(() => Prioridades, value); }
        }

        protected override void CriarPessoaDetalheViewModel()
        {
            DisposePessoaDetalhe();
            
            // A customer with a ClienteDtoNull gets the detail view model that skips validation.
            PessoaDetalheViewModel = Dto.Pessoa.Cliente.IsExactlyObject<ClienteDtoNull>() ? (PessoaViewModel)new PessoaSemValidacaoDetalheViewModel(Dto.Pessoa, CallBackSetPropriedadePessoa, ValidatePessoaCommandParameter) : 
                                                                                            new PessoaDetalheViewModel(Dto.Pessoa, CallBackSetPropriedadePessoa, ValidatePessoaCommandParameter, false);
            // The handler is subscribed before projection, so changes raised during
            // ProjectedAsViewModel reach it.
            PessoaDetalheViewModel.PropertyChanged += PessoaDetalheViewModelOnPropertyChanged;
            PessoaDetalheViewModel.ProjectedAsViewModel();
        }

        protected override void CallBackSetPropriedadePessoa(PessoaDto pessoa)
        {
            // Clearing a customer that was previously set also clears the price table and
            // salesperson.
            if (pessoa.Is<PessoaDtoNull>() && Dto.Pessoa.IsNot<PessoaDtoNull>())
            {
                TabelaPreco = new TabelaPrecoDtoNull();
                Vendedor = new PessoaDtoNull();
            }
            else
            {
                // With an overdue balance, declining the alert or failing the permission check
                // resets the detail Pessoa and returns early, so the base callback never runs.
                if (pessoa.Cliente.ValorEmAtraso > 0)
                {
                    if (DadosSistema.ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor && DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(pessoa.Cliente.AvisoValorEmAtraso, "Situação 1. Verifique!") !=
                        MessageBoxResult.OK)
                    {
                        PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                        return;
                    }

                    // The permission check runs even when AlertarClienteInadimplente is off.
                    if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
                    {
                        PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                        return;
                    }
                }

                if (pessoa.CreditosServicos.Any() && MovimentacaoDto.Tipo == TipoMovimentacao.Servico)
                {
                    DialogoFactory.MostrarDialogoConfirma("O cliente selecionado possui créditos em serviços, para utilizar esses créditos gere o DAV-OS atráves do cadastro do cliente.");
                }

                // The customer's table is applied only if none is set and Versao is TimeSpan.Zero;
                // an inactive table is replaced by the null object.
                if (TabelaPreco.Is<TabelaPrecoDtoNull>() && MovimentacaoDto.Versao == TimeSpan.Zero)
                    TabelaPreco = pessoa.Cliente.TabelaPreco.Ativo ? pessoa.Cliente.TabelaPreco : new TabelaPrecoDtoNull();

                if (!string.IsNullOrEmpty(pessoa.Cliente.VendedorReferencia) && MovimentacaoDto.Versao == TimeSpan.Zero)
                {
                    // The reference salesperson is applied through SetarVendedor directly, not
                    // through CallbackSetVendedor, so no PIN check is made.
                    ActionSetVendedor(pessoa.Cliente.VendedorReferencia, SetarVendedor);
                }
                else if (Dto.Numero.Equals(0L) && Vendedor.Is<PessoaDtoNull>())
                {
                    if (pessoa.Is<PessoaDtoNull>() || pessoa.ConsumidorReservadoSistema)
                    {
                        PessoaDto vendedor = SolicitarVendedor();

                        if (vendedor.IsNotNull())
                            ActionSetVendedor(vendedor.Id, CallbackSetVendedor);
                        else
                            Vendedor = new PessoaDtoNull();
                    }
                }
            }

            base.CallBackSetPropriedadePessoa(pessoa);
        }

        private void CallbackSetVendedor(PessoaDto dto)
        {
            try
            {
                // The PIN is validated before SetarVendedor runs. Any exception is shown to the
                // user instead of propagating.
                CallbackSetVendedorEx.ValidarPin(dto, () => SetarVendedor(dto));
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        private void SetarVendedor(PessoaDto dto)
        {
            // An inactive person is ignored without any message.
            if (dto.Ativo == false)
                return;

            // Replacing a different real salesperson needs authorization; picking the same Id
            // again skips this check.
            if (Vendedor.IsExactlyObject<PessoaDto>() && Vendedor.Id != dto.Id)
            {
                if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                    return;
            }

            Vendedor = dto;

            if (!MovimentacaoDto.Itens.Any())
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Deseja atribuir o vendedor selecionado para os produtos que não possuem vendedor?", false) != MessageBoxResult.Yes)
                return;

            foreach (ItemDto item in MovimentacaoDto.Itens.Where(item => item.VendedorResponsavel.Is<PessoaDtoNull>() && item.ProdutoServico.Tipo != TipoProdutoServico.Taxa))
            {
                item.VendedorResponsavel = Vendedor;

                // Only a zero commission is filled in. An item at 0% whose new salesperson has 5%
                // gets 5; an item already at 3% keeps 3. Missing salesperson data gives 0.
                if (item.PercentualComissao == 0)
                    item.PercentualComissao = item.VendedorResponsavel.Fisica.Vendedor?.PercentualComissao ?? 0;
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification; it is carried through only by
        /// ProjectedAsViewModel and AtualizarDto.
        /// </summary>
        public string IdPedidoMercadoLivre { get; set; }

        #endregion

        public override void ProjectedAsViewModel()
        {
            IdPedidoMercadoLivre = MovimentacaoDto.IdPedidoMercadoLivre;
            NumeroPedidoEcommerce = MovimentacaoDto.NumeroPedidoEcommerce;
            // These assignments run the setter callbacks, which write the same values back into
            // MovimentacaoDto.
            Vendedor = MovimentacaoDto.VendedorResponsavel;
            TabelaPreco = MovimentacaoDto.TabelaPreco;

            Prioridades = new Lista<CodigoDescricaoDto>();
            IEnumerable<CodigoDescricaoDto> prioridades = MelriRa.Infrastructure.Crosscutting.Model.Prioridades.Prioridades.Dados.ProjectedAsCollectionDto();

            Prioridades.Adicionar(prioridades);
            // Selects the stored priority code when it is positive, otherwise the first entry.
            if (MovimentacaoDto.Prioridade.Codigo > 0)
            {
                Prioridades.Posicionar(x => x.Codigo == MovimentacaoDto.Prioridade.Codigo);
            }
            else
            {
                Prioridades.PosicionarNoPrimeiro();
            }

            // The base projection runs after the sales fields are loaded.
            base.ProjectedAsViewModel();
        }

        public string NumeroPedidoEcommerce { get; set; }

        public override void AtualizarDto<T>(ref T dto)
        {
            MovimentacaoDto movimentacaoDto = dto as MovimentacaoDto;

            // A T that is not a MovimentacaoDto is left untouched, and the base update is skipped
            // as well.
            if (movimentacaoDto.IsNull())
                return;

            movimentacaoDto.VendedorResponsavel = Vendedor;
            movimentacaoDto.TabelaPreco = TabelaPreco;
            // The currently selected priority entry is stored on the DTO.
            movimentacaoDto.Prioridade = Prioridades.ItemSelecionado;
            movimentacaoDto.IdPedidoMercadoLivre = IdPedidoMercadoLivre;
            movimentacaoDto.NumeroPedidoEcommerce = NumeroPedidoEcommerce;

            base.AtualizarDto(ref movimentacaoDto);
        }
    }
}
