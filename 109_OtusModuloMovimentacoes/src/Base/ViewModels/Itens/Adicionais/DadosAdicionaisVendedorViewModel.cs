/*
 * Tracks the salesperson and commission percentage for a movement item. A salesperson can be
 * picked from "PessoaListaView" or by a name search. Both paths end in CallbackSetVendedor, which
 * validates a PIN and then calls SetarVendedor. Assigning Vendedor copies its name into
 * NomeVendedor and can seed PercentualComissao from the person's own commission. Clearing
 * NomeVendedor tries to remove the salesperson, and if removal is refused the name is put back.
 * ProjectedAsViewModel loads from the ItemDto, AtualizarDto writes back to it, and
 * ProcessarComissaoTabelaPreco lets a price table override the commission.
 */
#region

using System;
using System.Linq;
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Input;

using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.Movimentacoes.Resources;

#endregion

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Adicionais
{
    public class DadosAdicionaisVendedorViewModel : DadosAdicionaisViewModel
    {
        public DadosAdicionaisVendedorViewModel(ItemDto dto)
            : base(dto)
        {}

        #region Propriedades

        /// <summary>
        /// A new DelegateCommand is built on every read, with PodeRemoverVendedor as its
        /// can-execute check.
        /// </summary>
        public ICommand RemoverVendedorCommand
        {
            get
            {
                return new DelegateCommand(RemoverVendedor, PodeRemoverVendedor);
            }
        }

        /// <summary>
        /// Selecting from the list view routes the chosen person through CallbackSetVendedor,
        /// checked by ValidacaoVendedor first.
        /// </summary>
        public virtual ISelecaoCommandParameter VendedorCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", CallbackSetVendedor, ValidacaoVendedor);
            }
        }

        /// <summary>
        /// A person qualifies only when Fisica.Vendedor.IsVendedor is true. The same rule is handed
        /// to both the list selection and the name search.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoVendedor
        {
            get
            {
                return new ValidateParameterPessoa<PessoaDto>(pessoa => pessoa.Fisica.Vendedor.IsVendedor,
                                                              Messages.CadastroTipoVendedor,
                                                              TipoPessoaCadastro.Vendedor,
                                                              HorizontalAlignment.Center);
            }
        }

        public ICommand PesquisarVendedorCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarVendedor);
            }
        }

        /// <summary>
        /// Searches using the text currently typed in NomeVendedor and passes the current
        /// salesperson's Id, or null when none is set. Navigation runs through the command supplied
        /// by the view. Because this is async void, exceptions cannot be awaited by the caller.
        /// </summary>
        private async void PesquisarVendedor(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeVendedor,
                                               TipoPessoaCadastro.Vendedor,
                                               CallbackSetVendedor,
                                               parametros => navegarCommand.Execute(parametros),
                                               ValidacaoPessoa: ValidacaoVendedor,
                                               PessoaAtualId: Vendedor?.Id);
        }

        public string NomeVendedor
        {
            get
            {
                return GetProperty(() => NomeVendedor);
            }
            set
            {
                // After the name changes, RemoverVendedorQuandoNomeApagado decides whether
                // clearing the text should drop the salesperson.
                SetProperty(() => NomeVendedor, value, RemoverVendedorQuandoNomeApagado);
            }
        }

        /// <summary>
        /// Example: a salesperson is set and the user empties the name box, so RemoverVendedor
        /// runs. If the permission check refused removal, Vendedor is still a real person. In that
        /// case the name is restored, and the NomeVendedor change is raised a second time through
        /// DormirAsync with 50.
        /// </summary>
        private void RemoverVendedorQuandoNomeApagado()
        {
            // Nothing to do while the name still has text, or when no salesperson is set
            // (PessoaDtoNull).
            if (HelperString.IsNullOrEmpty(NomeVendedor) == false || HelperObject.Is<PessoaDtoNull>(Vendedor))
            {
                return;
            }

            RemoverVendedor();

            // Removal succeeded, so Vendedor is now PessoaDtoNull and the cleared name stays.
            if (HelperObject.Is<PessoaDtoNull>(Vendedor))
            {
                return;
            }

            NomeVendedor = Vendedor.Nome;
            DormirAsync(50, x => RaisePropertyChanged(() => NomeVendedor));
        }

        /// <summary>
        /// Errors from PIN validation or from setting the salesperson are shown to the user, not
        /// rethrown.
        /// </summary>
        private void CallbackSetVendedor(PessoaDto vendedor)
        {
            try
            {
                CallbackSetVendedorEx.ValidarPin(vendedor, () => SetarVendedor(vendedor));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Replacing a set salesperson with one of a different Id needs the
        /// PermitirRemoverTrocarVendedorTecnico check to return non-null. Re-setting the same Id,
        /// or setting over something that is not exactly a PessoaDto, skips the check.
        /// </summary>
        private void SetarVendedor(PessoaDto vendedor)
        {
            if (HelperObject.IsExactlyObject<PessoaDto>(Vendedor) &&
                Vendedor.Id != vendedor.Id &&
                DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
            {
                return;
            }

            Vendedor = vendedor;
        }

        /// <summary>
        /// Uses the same permission rule as SetarVendedor. The salesperson is replaced by
        /// PessoaDtoNull rather than null, so OnVendedor's read of Vendedor.Nome still has an
        /// object.
        /// </summary>
        private void RemoverVendedor()
        {
            if (HelperObject.IsExactlyObject<PessoaDto>(Vendedor) &&
                DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
            {
                return;
            }

            Vendedor = new PessoaDtoNull();
        }

        /// <summary>
        /// Enabled only for a real salesperson plus the PermitirIndicarGarcomNenhum permission.
        /// This differs from the permission RemoverVendedor checks when it runs.
        /// </summary>
        private bool PodeRemoverVendedor()
        {
            return HelperObject.IsNotNull(Vendedor) && HelperObject.Is<PessoaDtoNull>(Vendedor) == false &&
                   DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>();
        }

        public PessoaDto Vendedor
        {
            get
            {
                return GetProperty(() => Vendedor);
            }
            set
            {
                SetProperty(() => Vendedor, value, OnVendedor);
            }
        }

        /// <summary>
        /// Example: commission is 0 and the person's own is 5, so it becomes 5. If commission was
        /// already 3, it stays 3. Both notifications are raised every time because
        /// PodeAlterarPercentualComissao depends on Vendedor.
        /// </summary>
        private void OnVendedor()
        {
            NomeVendedor = Vendedor.Nome;

            if (PercentualComissao == decimal.Zero && Vendedor.Fisica.Vendedor?.PercentualComissao > decimal.Zero)
            {
                PercentualComissao = Vendedor.Fisica.Vendedor?.PercentualComissao ?? decimal.Zero;
            }

            RaisePropertyChanged(() => PercentualComissao);
            RaisePropertyChanged(() => PodeAlterarPercentualComissao);
        }

        /// <summary>
        /// Needs both Adicionar and Atualizar permissions on ProdutoServico, and a real salesperson
        /// rather than PessoaDtoNull.
        /// </summary>
        public bool PodeAlterarPercentualComissao
        {
            get
            {
                return DadosSistema.VerificarPermissao<ProdutoServico, Adicionar>() && DadosSistema.VerificarPermissao<ProdutoServico, Atualizar>()
                       && HelperObject.IsNotNull(Vendedor) && HelperObject.Is<PessoaDtoNull>(Vendedor) == false;
            }
        }

        public decimal PercentualComissao
        {
            get
            {
                return GetProperty(() => PercentualComissao);
            }
            set
            {
                SetProperty(() => PercentualComissao, value);
            }
        }

        #endregion

        #region Metodos Sobreescritos

        /// <summary>
        /// Order matters. Assigning Vendedor runs OnVendedor, which may already fill the commission
        /// from the person. The DTO's stored commission is used only if it is still zero
        /// afterwards. Example: commission 0, person 5, DTO 2 gives 5.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            Vendedor = Dto.VendedorResponsavel;

            if (PercentualComissao == decimal.Zero)
            {
                PercentualComissao = Dto.PercentualComissao;
            }
        }

        /// <summary>
        /// Input that is not an ItemDto is ignored. The salesperson and commission are written
        /// before the base class writes its own fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var value = dto as ItemDto;

            if (HelperObject.IsNull(value))
            {
                return;
            }

            value.VendedorResponsavel = Vendedor;
            value.PercentualComissao = PercentualComissao;

            base.AtualizarDto(ref value);
        }

        #endregion

        /// <summary>
        /// Commission is resolved in this order. With no table, or a table commission of 0 or less,
        /// the DTO's stored value is used. Next comes the product's entry for this table when its
        /// commission is above zero. Otherwise the table's own commission applies.
        /// </summary>
        public void ProcessarComissaoTabelaPreco(TabelaPrecoDto tabelaPreco, ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            if (HelperObject.IsNull(tabelaPreco) || HelperObject.IsExactlyObject<TabelaPrecoDtoNull>(tabelaPreco) ||
                tabelaPreco.PercentualComissao <= 0)
            {
                // This early return skips the explicit notifications at the end of the method.
                PercentualComissao = Dto.PercentualComissao;
                return;
            }

            var itemProdutoServico = produtoServicoEmpresa.Preco.ItensTabelaPreco
                                                          .FirstOrDefault(x => x.TabelaPrecoReferencia.Equals(tabelaPreco.Id));
            if (HelperObject.IsNotNull(itemProdutoServico) && itemProdutoServico.PercentualComissao > decimal.Zero)
            {
                PercentualComissao = itemProdutoServico.PercentualComissao;
            }
            else
            {
                // For DifierenciadaSelecionados tables, the table commission applies only if the
                // product's CodigoInterno is among the table's selected items. Those items come
                // from the service, and .Result blocks until the reply arrives. If the product is
                // not selected, the commission is left unchanged.
                if (tabelaPreco.TipoItensTabelaPreco == TipoItensTabelaPreco.DifierenciadaSelecionados &&
                    DadosSistema.GetService()
                             .Canal((ITabelaPrecoModuleService service) => service.ObterItensSelecionadosTabelaPreco(tabelaPreco.Id))
                             .Result
                             .Select(x => x.ProdutoServicoCodigoInterno)
                             .Contains(Dto.ProdutoServico.CodigoInterno))
                {
                    PercentualComissao = tabelaPreco.PercentualComissao;
                }
                else if (tabelaPreco.TipoItensTabelaPreco != TipoItensTabelaPreco.DifierenciadaSelecionados)
                {
                    PercentualComissao = tabelaPreco.PercentualComissao;
                }
            }

            RaisePropertyChanged(() => PercentualComissao);
            RaisePropertyChanged(() => PodeAlterarPercentualComissao);
        }
    }
}
