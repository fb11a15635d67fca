/*
 * Adds lines to a stock movement, letting the user pick either a single product or service or a
 * whole kit, or import fueling records (abastecimentos) as items. Selecting a product runs
 * CallbackProdutoServico, which stores how much balance and physical stock remain once the
 * quantities already on the movement are subtracted. ValidarQuantidade then compares the typed
 * quantity with those two figures and may warn, ask for an authorization, or reset the quantity.
 * AdicionarItem runs on a background task: it asks for the object or pet and the seller or
 * technician, then sends a selected kit to the kit callback or falls back to the base single-item
 * path. The KitDto property switches the flow: a KitDtoNull means the product path, and any other
 * kit means the kit path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using System.Windows;
using System.Threading.Tasks;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    /// <summary>
    /// Kit-aware specialisation of InclusaoItemViewModel; most overrides add stock and kit rules
    /// before or after delegating to the base class.
    /// </summary>
    public class InclusaoItemKitViewModel : InclusaoItemViewModel
    {
        #region Variáveis Privadas

        /// <summary>
        /// The same delegate handed to the base constructor, kept here so imported fueling records
        /// can be added directly.
        /// </summary>
        private readonly Action<ItemDto, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto> _adicionarItem;
        /// <summary>
        /// Receives the kit, the number of kits, the fiscal operation, the three taxations, a flag
        /// that is true when the movement is not a DAV, the seller and the technician.
        /// </summary>
        private readonly Action<KitDto, decimal, OperacaoFiscalDto, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto, bool, PessoaDto, PessoaDto> _adicionarKit;
        /// <summary>
        /// Invoked only after the user confirms the negative-balance dialog; a non-null result lets
        /// the typed quantity stand.
        /// </summary>
        private readonly Func<AutorizacaoDto> _permitirVenderEstoqueSaldoNegativo;
        /// <summary>
        /// QuantidadeSaldo of the selected product minus the quantity of that product already on
        /// non-cancelled items. Example: balance 10 with 4 already typed gives 6.
        /// </summary>
        private decimal _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual;
        /// <summary>
        /// Same as the balance difference, but using the physical stock Quantidade; for the same
        /// product it can be higher than the balance difference.
        /// </summary>
        private decimal _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual;
        private readonly IEnumerable<PessoaDto> _vendedores;
        private readonly IEnumerable<PessoaDto> _tecnicos;

        #endregion

        #region Construtores

        public InclusaoItemKitViewModel(MovimentacaoDto movimentacaoDto,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ItemDto, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto> adicionarItem,
            Action<ISelecaoCommandParameter, Action> navegarEstoque,
            Action<KitDto, decimal, OperacaoFiscalDto, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto, bool, PessoaDto, PessoaDto> adicionarKit,
            Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
            Func<string, IEnumerable<PessoaDto>> obterPessoas,
            Action<OperacaoFiscalDto> alterouOperacaoFiscal,
            Action<TributacaoEstadualDto> alterouTributacaoEstadual,
            Action<TributacaoFederalDto> alterouTributacaoFederal,
            Action<TributacaoIbsCbsDto> alterouTributacaoIbsCbs)
            : base(movimentacaoDto, pesquisarProdutoServico, adicionarItem, navegarEstoque, alterouOperacaoFiscal, alterouTributacaoEstadual, alterouTributacaoFederal, alterouTributacaoIbsCbs)
        {
            _adicionarItem = adicionarItem;
            _adicionarKit = adicionarKit;
            _permitirVenderEstoqueSaldoNegativo = permitirVenderEstoqueSaldoNegativo;
            // Both lists are fetched once here, so people added later are not offered until a new
            // instance is created.
            _tecnicos = obterPessoas("tecnico");
            _vendedores = obterPessoas("vendedor");

        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Creates a new parameter on every read; it opens "ImportarAbastecimentoListaView" and
        /// returns the selection to the callback below.
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<AbastecimentoDto>> ImportarAbastecimentoCommandParameter =>
            new SelecaoCommandParameter<IEnumerable<AbastecimentoDto>>("ImportarAbastecimentoListaView", CallBackSelecaoAbastecimentoCommandParameter);

        /// <summary>
        /// Each selected fueling record becomes one ItemDto copied from the movement header and
        /// sent straight to _adicionarItem with the current taxations. This path skips the quantity
        /// checks and seller prompts of AdicionarItem. An empty selection adds nothing.
        /// </summary>
        private void CallBackSelecaoAbastecimentoCommandParameter(IEnumerable<AbastecimentoDto> abastecimentosDto)
        {
            foreach (var item in abastecimentosDto)
            {
                _adicionarItem(new ItemDto
                {
                    AbastecimentoReferencia = item.Id,
                    ProdutoServicoEmpresaReferencia = item.IdProduto,
                    PessoaMovimentacao = MovimentacaoDto.Pessoa,
                    EmpresaMovimentacao = MovimentacaoDto.Empresa,
                    IndicadorOperacaoMovimentacao = MovimentacaoDto.IndicadorOperacao,
                    IndicadorPresencaCompradorMovimentacao = MovimentacaoDto.IndicadorPresencaComprador,
                    NaturezaOperacaoMovimentacao = MovimentacaoDto.NaturezaOperacao,
                    TipoMovimentacao = MovimentacaoDto.Tipo,
                    TabelaPreco = MovimentacaoDto.TabelaPreco,
                    DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia
                }, TributacaoEstadual, TributacaoFederal, TributacaoIbsCbs);
            }

        }

        /// <summary>
        /// The third argument is false for table service openings (AberturaServicoMesa) and true
        /// for every other type.
        /// </summary>
        public SelecaoCommandParameter<KitDto> KitCommandParameter =>
            new SelecaoCommandParameter<KitDto>("KitListaView", CallbackSelecaoKitCommandParameter, MovimentacaoDto.Tipo != TipoMovimentacao.AberturaServicoMesa);

        /// <summary>
        /// A KitDtoNull means no kit is chosen. SelecionarKit sets a real kit and
        /// LimparPropriedades puts the null object back.
        /// </summary>
        public KitDto KitDto { get; protected set; }

        protected override bool PodeAdicionarItem()
        {
            // Blocks adding while a quantity validation is running; ValidarQuantidade clears the
            // flag in its finally block.
            if (ValidandoQuantidade)
            {
                return false;
            }

            // For a table service opening that transmits a service invoice and does not allow
            // multiple services, only one item is accepted: the kit path is not offered, and
            // adding is refused once Itens is non-empty.
            if (MovimentacaoDto.Tipo == TipoMovimentacao.AberturaServicoMesa && DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor
                                                                             && !MovimentacaoDto.PermiteMultiplosServicos)
            {
                return base.PodeAdicionarItem() && !MovimentacaoDto.Itens.Any();
            }

            // In every other case, either the base conditions or a selected kit is enough to
            // enable adding.
            return base.PodeAdicionarItem() || PodeAdicionarKit();
        }

        private bool PodeAdicionarKit()
        {
            return KitDto.IsNot<KitDtoNull>();
        }

        /// <summary>
        /// The price is hidden while a kit is selected; changes to the kit raise this property
        /// again.
        /// </summary>
        public override bool MostrarPreco => !PodeAdicionarKit();

        protected override void ValidarQuantidade()
        {
            try
            {
                // The minimum-stock alert runs first for every movement type and only informs the
                // user; it never changes the quantity.
                ValidarQuantidadeMinima();
                if (MovimentacaoDto.Tipo == TipoMovimentacao.OrcamentoVenda)
                {
                    // Budgets only get a warning; returning here skips the quantity reset further
                    // down.
                    ValidarQuantidadeNegativaOrcamento();
                    return;
                }
                // Nothing to check when a kit is selected (ProdutoSelecionado is false), when
                // negative stock is allowed for this type, or when the quantity is zero.
                if (!ProdutoSelecionado || DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(MovimentacaoDto.Tipo) || Quantidade == decimal.Zero)
                {
                    return;
                }
                // A fiscal operation that does not move stock skips the check. A null operation or
                // an OperacaoFiscalDtoNull counts as moving stock.
                if (OperacaoFiscal.IsNotNull() && OperacaoFiscal.IsNot<OperacaoFiscalDtoNull>() && !OperacaoFiscal.MovimentaEstoque)
                {
                    return;
                }
                // Products with normal stock skip the check when the configuration builds
                // compositions automatically.
                if (ProdutoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Produto && ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsNormal && DadosSistema.ConfiguracaoDto.Saida.MontarComposicaoAutomaticamente.Valor)
                {
                    return;
                }
                // A quantity within the remaining balance is accepted. Example: difference 6 and
                // quantity 5 passes.
                if (Quantidade <= _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual)
                {
                    return;
                }
                // Above the balance but within the physical stock, the user may continue with an
                // authorization. Example: balance difference 6, stock difference 8 and quantity 7
                // opens the Yes/No dialog.
                if (Quantidade <= _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual)
                {
                    var resultDialog = DialogoFactory.MostrarDialogoSimNao(MensagemQuantidadeSaldoNegativa(), false, alinhamentoDialogHorizontal: HorizontalAlignment.Center);
                    if (resultDialog.Equals(MessageBoxResult.Yes))
                    {
                        // The authorization kept here is later attached to the item by
                        // CriarItemDto.
                        Autorizacao = _permitirVenderEstoqueSaldoNegativo();
                        if (Autorizacao.IsNotNull())
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // Above both differences the user is only informed, and execution falls
                    // through to the reset.
                    DialogoFactory.MostrarDialogoConfirma($"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu estoque negativo!", false, alinhamentoDialogHorizontal: HorizontalAlignment.Center);
                }

                // Reached when the user answers No, when no authorization is returned, or when
                // stock is exceeded. EstoqueNegativo is later read by
                // ValidarQuantidadeCallbackProdutoServico.
                Quantidade = 0;
                EstoqueNegativo = true;
            }
            finally
            {
                // The finally block clears the flag on every early return and on exceptions, which
                // enables PodeAdicionarItem again.
                ValidandoQuantidade = false;
            }
        }

        /// <summary>
        /// Budget variant: it never changes the quantity, and it warns only when the quantity
        /// exceeds both the balance and the stock differences.
        /// </summary>
        private void ValidarQuantidadeNegativaOrcamento()
        {
            if (!ProdutoSelecionado || DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(MovimentacaoDto.Tipo) || Quantidade == decimal.Zero)
            {
                return;
            }

            if (Quantidade <= _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual)
            {
                return;
            }
            // Over the balance but within the physical stock, budgets continue silently.
            if (Quantidade <= _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual)
            {

                return;
            }

            DialogoFactory.MostrarDialogoConfirma(
                $"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu estoque negativo!", false,
                alinhamentoDialogHorizontal: HorizontalAlignment.Center);
        }

        /// <summary>
        /// Alerts when the stock left after this quantity reaches the minimum. Example: stock 12,
        /// minimum 5, quantity 7 gives 5 &lt;= 5, so the alert shows. A minimum of zero disables
        /// the check.
        /// </summary>
        private void ValidarQuantidadeMinima()
        {
            if (!ProdutoSelecionado || ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima == decimal.Zero)
            {
                return;
            }

            if (!DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor)
            {
                return;
            }

            // This compares against the raw stock quantity, not the difference that nets out items
            // already typed.
            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade - Quantidade <=
                ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima)
            {
                DialogoFactory.MostrarDialogoConfirma($"Quantidade mínima em estoque atingida. Quantidade mínima: {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima}.",
                    false,
                    alinhamentoDialogHorizontal: HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// The message shows the physical stock so the user can judge whether to continue despite
        /// the negative balance.
        /// </summary>
        private string MensagemQuantidadeSaldoNegativa()
        {
            return $"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu quantidade saldo negativa! " +
                $"Porém, a quantidade em estoque é de {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade}. " +
                "Continuar?";
        }

        /// <summary>
        /// True only when no kit is selected and the product has a real ProdutoEmpresa; a selected
        /// kit turns off every single-product stock check.
        /// </summary>
        private bool ProdutoSelecionado => KitDto.Is<KitDtoNull>() && ProdutoServicoEmpresa.ProdutoEmpresa.IsNot<ProdutoEmpresaDtoNull>();

        protected override Task AdicionarItem()
        {
            // The work runs on a thread-pool task; dialogs are opened from inside it through
            // DialogoFactory.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    // Pet installations ask for an animal and all others ask for an object; both
                    // prompts apply only to sales.
                    if (!DadosSistema.IsPet)
                    {
                        SolicitarObjeto();
                    }
                    else
                    {
                        SolicitarAnimal();
                    }

                    // Exceptions thrown by these prompts, such as a missing object or a denied
                    // "none" seller, reach the catch below and stop the addition.
                    SolicitarVendedorTecnico();

                    if (PodeAdicionarKit())
                    {
                        // Uses the same "does not move stock" test as ValidarQuantidade.
                        var isCFOPSemMovimentacaoEstoque = OperacaoFiscal.IsNotNull() && OperacaoFiscal.IsNot<OperacaoFiscalDtoNull>() && !OperacaoFiscal.MovimentaEstoque;

                        // For DAVs, the user is warned when any kit component is a service; the
                        // kit is still passed on below.
                        if (KitDto.Itens.Any(x => x.ProdutoEmpresa.ServicoEmpresa.IsExactlyObject<ServicoEmpresaDto>()) && MovimentacaoDto.IsDav)
                        {
                            DialogoFactory.MostrarDialogoConfirma("Somente 'Produtos' vendáveis com estoque do tipo 'Normal' serão importados.", false, alinhamentoDialogHorizontal: HorizontalAlignment.Center);

                        }

                        // Each product component needs its own quantity times the number of kits.
                        // Example: component quantity 2, kit quantity 3 and balance 5 gives 5 < 6,
                        // so the component is listed.
                        if (!DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(MovimentacaoDto.Tipo) && !isCFOPSemMovimentacaoEstoque)
                        {
                            // Service components are left out of the stock comparison.
                            var listaItensZeradosEstoque = KitDto.Itens.Where(x => !x.ProdutoEmpresa.ProdutoServico.IsServico)
                                .Where(itemKit => itemKit.ProdutoEmpresa.ProdutoEmpresa.Estoque.QuantidadeSaldo < itemKit.Quantidade * Quantidade).Select(itemKit => itemKit.ProdutoEmpresa.ProdutoServico.CodigoInterno + " - " + itemKit.ProdutoEmpresa.ProdutoServico.Descricao).ToList();

                            if (listaItensZeradosEstoque.Any())
                            {
                                // Budgets are told the products went negative, while other types
                                // are told the listed products will not be imported.
                                if (MovimentacaoDto.Tipo == TipoMovimentacao.OrcamentoVenda)
                                {
                                    DialogoFactory.MostrarDialogoConfirma(listaItensZeradosEstoque.Aggregate("Os seguintes produtos atingiram estoque negativo: \n", (current, s) => current + s + Environment.NewLine), false, alinhamentoDialogHorizontal: HorizontalAlignment.Center);
                                }
                                else
                                {
                                    DialogoFactory.MostrarDialogoConfirma(listaItensZeradosEstoque.Aggregate("Os seguintes produtos não serão importados por não possuírem quantidade suficiente no estoque: \n", (current, s) => current + s + Environment.NewLine), false, alinhamentoDialogHorizontal: HorizontalAlignment.Center);
                                }
                            }
                        }
                        // The whole kit is handed to the callback with the number of kits typed in
                        // Quantidade.
                        _adicionarKit(KitDto, Quantidade, OperacaoFiscal, TributacaoEstadual, TributacaoFederal, TributacaoIbsCbs, !MovimentacaoDto.IsDav, Vendedor, Tecnico);
                        // Clears the kit and authorization so the next entry starts on the product
                        // path.
                        InicializarPropriedades();

                    }
                    else
                    {
                        base.AdicionarItem();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are shown to the user instead of being rethrown from the task.
                    HelperException.ShowLastException(ex);
                }
                finally
                {
                    // After a 500 ms delay, pending UI messages are processed, focus is restored
                    // and the description binding is refreshed, on success or failure.
                    DormirAsync(500, s =>
                    {
                        ProcessMessages();
                        RecuperarFoco();

                        RaisePropertyChanged(() => DescricaoItem);

                    });
                }
            });
        }

        /// <summary>
        /// Sales only. At least one object is required, and the user is asked only when there are
        /// two or more; cancelling keeps the current MovimentacaoObjetoDto.
        /// </summary>
        private void SolicitarObjeto()
        {
            if (MovimentacaoDto.Tipo != TipoMovimentacao.Venda)
            {
                return;
            }
            if (!MovimentacaoDto.Objetos.Any())
            {
                throw new Exception("Adicione um objeto antes de continuar a inclusão do item!");
            }

            if (MovimentacaoDto.Objetos.Count() < 2)
            {
                return;
            }
            var movimentacaoObject = DialogoFactory.MostrarDialogoComboBox("Informe o objeto", "Objeto", MovimentacaoDto.Objetos, "Objeto.ToText");
            if (movimentacaoObject != null)
            {
                MovimentacaoObjetoDto = movimentacaoObject;
            }
        }

        /// <summary>
        /// Same rules as SolicitarObjeto, applied to the movement's pets.
        /// </summary>
        private void SolicitarAnimal()
        {

            if (MovimentacaoDto.Tipo != TipoMovimentacao.Venda)
            {
                return;
            }

            if (!MovimentacaoDto.Animais.Any())
            {
                throw new Exception("Adicione um pet antes de continuar a inclusão do item!");
            }

            if (MovimentacaoDto.Animais.Count() < 2)
            {
                return;
            }

            var movimentacaoAnimalDto = DialogoFactory.MostrarDialogoComboBox("Informe o pet", "Pet", MovimentacaoDto.Animais, "AnimalNome");
            if (movimentacaoAnimalDto != null)
            {
                MovimentacaoAnimalDto = movimentacaoAnimalDto;
            }
        }

        private void SolicitarVendedorTecnico()
        {
            // The whole seller and technician prompt is controlled by a configuration flag; when
            // it is off, the "none" permission check at the end is skipped too.
            if (!DadosSistema.ConfiguracaoDto.Saida.SolicitarVendedorOuTecnicoAoLancarItem.Valor)
            {
                return;
            }

            // The list starts with a "Nenhum" entry only when the user may choose no one. That
            // entry has a default Id, so picking it assigns nobody.
            var itensListaVendedor = IniciarListaItens();

            // A selected kit with service components, outside a DAV, asks for a technician first.
            // The list is rebuilt afterwards so the seller prompt does not include technicians.
            if (KitDto.IsExactlyObject<KitDto>() && ProdutoServicoEmpresa.IsExactlyObject<ProdutoServicoEmpresaDtoNull>())
            {
                if (KitDto.Itens.Any(x => x.ProdutoEmpresa.ProdutoServico.IsServico) && _tecnicos.Any() && !MovimentacaoDto.IsDav)
                {
                    itensListaVendedor.AddRange(_tecnicos);
                    var tecnico = DialogoFactory.MostrarDialogoComboBox("Informe o técnico", "Técnico", itensListaVendedor, "Nome", false);
                    if (tecnico != null && !tecnico.Id.IsObjectIdDefaultOrEmpty())
                    {
                        SetarTecnico(tecnico);
                    }

                    itensListaVendedor = IniciarListaItens();
                }
            }

            // The product type decides between the technician prompt for services and the seller
            // prompt for everything else.
            if (ProdutoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Servico && _tecnicos.Any())
            {
                if (!_tecnicos.Any())
                {
                    return;
                }

                itensListaVendedor.AddRange(_tecnicos);

                var tecnico = DialogoFactory.MostrarDialogoComboBox("Informe o técnico", "Técnico", itensListaVendedor, "Nome", false);
                if (tecnico != null && !tecnico.Id.IsObjectIdDefaultOrEmpty())
                {
                    SetarTecnico(tecnico);
                }
            }
            else if (ProdutoServicoEmpresa.ProdutoServico.Tipo != TipoProdutoServico.Servico && _vendedores.Any())
            {
                try
                {
                    if (!_vendedores.Any())
                    {
                        return;
                    }

                    itensListaVendedor.AddRange(_vendedores);

                    var vendedor = DialogoFactory.MostrarDialogoComboBox("Informe o vendedor", "Vendedor", itensListaVendedor
                        , "Nome", false);
                    if (vendedor != null && !vendedor.Id.IsObjectIdDefaultOrEmpty())
                    {
                        // The chosen seller is assigned only after ValidarPin approves it.
                        CallbackSetVendedorEx.ValidarPin(vendedor, () => SetarVendedor(vendedor));
                    }
                }
                catch (Exception ex)
                {
                    // Errors in the seller prompt are shown and swallowed, so the permission check
                    // below still runs.
                    HelperException.ShowLastException(ex);
                }
            }

            // Ending with no seller, without permission to choose none, throws; this aborts
            // AdicionarItem through its catch.
            if (Vendedor.Is<PessoaDtoNull>() && !DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>())
            {
                throw new Exception("Acesso negado!");
            }


        }

        /// <summary>
        /// Returns a new list on every call, so entries added for one prompt do not carry over to
        /// the next.
        /// </summary>
        private static List<PessoaDto> IniciarListaItens()
        {
            var itensListaVendedor = new List<PessoaDto>();
            if (DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>())
            {
                itensListaVendedor.Add(new PessoaDto
                {
                    Nome = "Nenhum"
                });
            }

            return itensListaVendedor;
        }

        /// <summary>
        /// The current technician is kept when one is already set, the chosen person's Id differs
        /// from the current seller's, and the permission check returns null; otherwise the choice
        /// is applied.
        /// </summary>
        private void SetarTecnico(PessoaDto tecnico)
        {

            //Se o vendedor e o técnico forem os mesmos, o usuário em questão pode alterá-los
            if (Tecnico.IsExactlyObject<PessoaDto>() && Vendedor.Id != tecnico.Id && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
            {
                return;
            }

            Tecnico = tecnico;
        }

        private void SetarVendedor(PessoaDto vendedor)
        {
            // Choosing the seller who is already set always succeeds. Replacing a different,
            // already assigned seller requires the permission check to return non-null.
            if (Vendedor.IsExactlyObject<PessoaDto>() && Vendedor.Id != vendedor.Id && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
            {
                return;
            }

            Vendedor = vendedor;


        }

        protected override ItemDto CriarItemDto()
        {
            var itemDto = base.CriarItemDto();
            // The authorization from ValidarQuantidade becomes a single-item list; when there is
            // none, an empty sequence is attached.
            itemDto.Autorizacoes = Autorizacao.IsNotNull() ? new List<AutorizacaoDto> { Autorizacao } : Enumerable.Empty<AutorizacaoDtoNull>();
            if (SolicitarNumeroPedidoItemFornecedor)
            {
                // The prompt is pre-filled with the first purchase-order number already present on
                // the movement, so consecutive items can reuse it.
                var numeroPedido = MovimentacaoDto.Itens.FirstOrDefault(x => !x.NumeroPedidoCompra.IsNullOrEmpty())?.NumeroPedidoCompra;

                const string titulo = "Número do pedido de compra";
                const string mensagem = "Informe o número do pedido de compra (xPed)";

                var numeroPedidoDigitado = string.Empty;
                // The number is stored trimmed only when the user confirms with OK and types
                // something; otherwise the item keeps the value from the base class.
                if (DialogoFactory.MostrarDialogoEntradaString(ref numeroPedidoDigitado, titulo, mensagem, fillText: numeroPedido).Equals(MessageBoxResult.OK) && !numeroPedidoDigitado.IsNullOrEmpty())
                {
                    itemDto.NumeroPedidoCompra = numeroPedidoDigitado.Trim();
                }

                string mensagemNumeroItem = "Informe o item do pedido de compra (nItemPed)";
                string titulo2 = "Item do pedido de compra";

                string numeroItemPedido = string.Empty;
                // The item-number prompt accepts only an unsigned integer. The value is stored as
                // typed when confirmed and not empty.
                if (DialogoFactory.MostrarDialogoEntradaString(ref numeroItemPedido, titulo2, mensagemNumeroItem, 
                    isUnsignedInt: true).Equals(MessageBoxResult.OK) &&
                    !numeroItemPedido.IsNullOrEmpty())
                {
                    itemDto.NumeroItemPedidoCompra = numeroItemPedido;
                }
            }

            // Runs last so each copied export detail can use the item's QuantidadeInformada.
            PreencherDadosExportacaoDeAcordoComItemAnterior(itemDto);

            return itemDto;
        }

        private void PreencherDadosExportacaoDeAcordoComItemAnterior(ItemDto itemDto)
        {
            // A null movement or null item list counts as having no export details.
            var possuiItensComDetalhesExportacao = MovimentacaoDto?.Itens?.Any(x => x.DetalhesExportacao.Any()) ?? false;

            if (!possuiItensComDetalhesExportacao)
            {
                return;
            }

            var detalhesExportacaoComItemGravado = MovimentacaoDto.Itens.FirstOrDefault(x => x.DetalhesExportacao.Any())?.DetalhesExportacao;

            if (detalhesExportacaoComItemGravado.IsNotNull() && detalhesExportacaoComItemGravado.Any())
            {
                // Each export detail of the first item that has any is copied, but
                // QuantidadeExportacao is set to this item's quantity. Example: a previous item
                // with two details gives the new item two details, each carrying its own quantity.
                itemDto.DetalhesExportacao = detalhesExportacaoComItemGravado
                    .Select(d => new DetalheExportacaoDto
                    {
                        ChaveAcessoNfeExportacao = d.ChaveAcessoNfeExportacao.ToStringEmptyWhenNull(),
                        NumeroDrawback = d.NumeroDrawback,
                        NumeroRegistroExportacao = d.NumeroRegistroExportacao,
                        QuantidadeExportacao = itemDto.QuantidadeInformada
                    })
                    .ToListEmptyWhenNull();
            }
        }

        public AutorizacaoDto Autorizacao { get; protected set; }

        protected override void InicializarPropriedades()
        {
            // The kit and authorization are cleared before the base reset so the view returns to
            // the product path.
            LimparPropriedades();
            base.InicializarPropriedades();
        }

        private void LimparPropriedades()
        {
            // Resets only the kit-related state; CallbackProdutoServico uses it without resetting
            // the base fields.
            KitDto = new KitDtoNull();
            Autorizacao = null;
            RaisePropertyChanged(() => MostrarPreco);
        }

        private void CallbackSelecaoKitCommandParameter(KitDto kit)
        {
            // Choosing a kit from the list always starts with one kit.
            SelecionarKit(kit, 1);
        }

        private void SelecionarKit(KitDto kit, decimal quantidade)
        {
            // Only the base reset is called, then the kit is assigned with its description and the
            // quantity, and focus moves to the quantity field.
            base.InicializarPropriedades();
            KitDto = kit;
            DescricaoItem = kit.Descricao;
            Quantidade = quantidade;
            PodeFocoQuantidade = true;
            RaisePropertyChanged(() => MostrarPreco);
        }

        /// <summary>
        /// Returns true whenever the barcode was treated as a kit label, even if the kit was
        /// rejected with a message. False means the caller continues on the normal product path.
        /// </summary>
        private bool SelecionouKitDaEtiqueta(string codigoBarras)
        {
            var codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(codigoBarras);

            if (codigoInterno.IsNull())
            {
                return false;
            }

            // Looks up the kit by the internal code carried in the label.
            var kit = DadosSistema.GetService().Canal<IKitModuleService, KitDto>(service => service.ObterKitPorCodigoInterno(codigoInterno));

            if (kit.Is<KitDtoNull>())
            {
                return false;
            }

            // A kit with no components, or with a component unavailable in this company, is
            // refused.
            if (!kit.Itens.ToListEmptyWhenNull().Any() || kit.Itens.Any(x => x.ProdutoEmpresa.Is<ProdutoServicoEmpresaDtoNull>()))
            {
                DialogoFactory.MostrarDialogoConfirma("Kit não importado: um dos produtos da composição não está disponível nesta empresa.",
                    false, alinhamentoDialogHorizontal: HorizontalAlignment.Center);
                return true;
            }
            // The number of kits is derived from the label together with the kit total; if that
            // fails, the user is asked to regenerate the scale file.
            if (!ProcessarCodigoDeBarrasService.TentarObterQuantidadeDeKit(codigoBarras, kit.Total, out var quantidade))
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível determinar a quantidade de kits pela etiqueta. Gere novamente o arquivo para a balança e repita a leitura.",
                    false, alinhamentoDialogHorizontal: HorizontalAlignment.Center);
                return true;
            }

            SelecionarKit(kit, quantidade);
            return true;
        }

        protected override void CallbackProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            // When no product matched and the description is a scale label, the kit lookup runs
            // first; a handled label ends the callback here.
            if (produtoServicoEmpresaDto.Is<ProdutoServicoEmpresaDtoNull>() && ProcessarCodigoDeBarrasService.EtiquetaDeBalanca(DescricaoItem) && SelecionouKitDaEtiqueta(DescricaoItem))
            {
                return;
            }

            LimparPropriedades();
            // The price is editable only when discounts are allowed and neither the product nor
            // the user has a discount limit; for DAVs it also requires that PAF-ECF is off.
            PodeAlterarPreco = DadosSistema.PermitirDesconto && produtoServicoEmpresaDto.LimiteDesconto == 0 && DadosSistema.LimiteDescontoUsuario == 0 && (!MovimentacaoDto.Dav || !DadosSistema.IsPafEcf);
            // Sums the quantity of the same product on non-cancelled items, so the differences
            // below reflect what is still available for this entry.
            var quantidadeJaDigitada = MovimentacaoDto.Itens.Where(x => !x.Cancelado && x.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresaDto.Id)).Sum(x => x.Quantidade);
            _diferencaQuantidadeSaldoEQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo - quantidadeJaDigitada;
            _diferencaQuantidadeEstoqueQuantidadeMovimentacaoAtual = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade - quantidadeJaDigitada;
            base.CallbackProdutoServico(produtoServicoEmpresaDto);
        }

        protected override bool ValidarQuantidadeCallbackProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            // Sets the initial quantity for the newly selected product and returns false when a
            // negative-stock block has no authorization.
            if (produtoServicoEmpresaDto.ProdutoServico.Tipo == TipoProdutoServico.Servico)
            {
                // Services start at one hour, written in the "001:00" display format.
                QuantidadeEmHorasDisplay = "001:00";
                RaisePropertyChanged(() => QuantidadeEmHorasDisplay);
            }
            else if (DescricaoItem.StartsWith("2") && DescricaoItem.Length == 13)
            {
                string unidadeMedida = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.Sigla;
                decimal precoVenda = produtoServicoEmpresaDto.Preco.PrecoVendaVigente;
                Quantidade = ProcessarCodigoDeBarrasService.RetornarQuantidadeDoCodigoBarras(DescricaoItem, unidadeMedida, precoVenda);
            }
            else
            {
                // The factor of the alternative barcode that matches the typed description; when
                // none matches, the first value is 1 and the second is 0, which gives a quantity
                // of 1.
                int fatorConversaoCompra = produtoServicoEmpresaDto.ProdutoServico?.Produto?.CodigosBarrasAlternativos?.FirstOrDefault(x => x.CodigoBarras.Equals(DescricaoItem))?.FatorConversaoVenda ?? 1;
                var fatorConversaoVenda = produtoServicoEmpresaDto.ProdutoServico?.Produto?.CodigosBarrasAlternativos?.FirstOrDefault(x => x.CodigoBarras.Equals(DescricaoItem))?.FatorConversaoVenda ?? 0;
                // Example: factor 6 with balance 10 and stock 10 gives 6. With balance 3, the next
                // branch gives 6 only if negative stock is allowed or the movement is a budget;
                // otherwise the quantity becomes 0.01.
                if ((produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo < 0 ||
                     produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo >= fatorConversaoCompra) && produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade >= fatorConversaoCompra)
                {
                    Quantidade = fatorConversaoVenda > 0 ? fatorConversaoCompra : 1;
                }
                else if (DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(MovimentacaoDto.Tipo)
                         || MovimentacaoDto.Tipo == TipoMovimentacao.OrcamentoVenda)
                {
                    Quantidade = fatorConversaoVenda > 0 ? fatorConversaoCompra : 1;
                }
                else
                {
                    Quantidade = 0.01M;
                }
            }

            // EstoqueNegativo is set when ValidarQuantidade resets the quantity; without an
            // authorization, the callback is reported as failed.
            if (EstoqueNegativo && Autorizacao.IsNull())
            {
                return false;
            }

            return true;
        }

        protected override void CriarTipoEstoque()
        {
            // The stock type is derived from the stock of the currently selected product.
            TipoEstoque = new TipoEstoqueSaidaViewModel(null, ProdutoServicoEmpresa.ProdutoEmpresa.Estoque).ObterTipoEstoque().ViewModelBase;
        }
        #endregion
    }
}
