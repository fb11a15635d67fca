/*
 * View models for iFood orders and for the iFood remapping (de-para) screens. PedidoViewModel
 * wraps a PedidoIfoodDto, and AtualizarDto derives every display flag, the rejection lines and the
 * monitor column from it; the constructor also goes through AtualizarDto. LinhaMotivoRejeicao
 * splits each rejection line into plain and highlighted text. The category and complement
 * remapping view models hold a selected Codigo. Each change to Codigo recomputes Situacao and
 * Pendente, then calls the shared aoAlterar callback, and ParaDto turns the selection back into
 * DTOs.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PedidosIfood.ViewModels
{
    public class PedidoViewModel : BindableBase
    {
        public PedidoViewModel(PedidoIfoodDto dto)
        {
            AtualizarDto(dto);
        }


        public PedidoIfoodDto Dto
        {
            get { return GetProperty(() => Dto); }
            set { SetProperty(() => Dto, value); }
        }
        public bool MostrarEnderecoEntrega { get; protected set; }
        /// <summary>
        /// Both flags are recomputed from Dto on every read; Any() throws if Vouchers or
        /// CobrancasAdicionais is null, so the DTO must carry empty lists instead of null.
        /// </summary>
        public bool MostrarVouchers { get { return Dto.Vouchers.Any(); } }
        public bool MostrarCobrancasAdicionais { get { return Dto.CobrancasAdicionais.Any(); } }
        public string Tipo { get; protected set; }
        public bool? SolicitadoEntregador
        {
            get { return GetProperty(() => SolicitadoEntregador); }
            set { SetProperty(() => SolicitadoEntregador, value); }
        }
        public string Situacao
        {
            get { return GetProperty(() => Situacao); }
            set { SetProperty(() => Situacao, value); }
        }

        public bool ParaRetirar
        {
            get { return GetProperty(() => ParaRetirar); }
            set { SetProperty(() => ParaRetirar, value); }
        }

        public bool PossuiDataRetirada
        {
            get { return GetProperty(() => PossuiDataRetirada); }
            set { SetProperty(() => PossuiDataRetirada, value); }
        }

        public bool ParaEntregar
        {
            get { return GetProperty(() => ParaEntregar); }
            set { SetProperty(() => ParaEntregar, value); }
        }
        public IEnumerable<LinhaMotivoRejeicao> LinhasMotivoRejeicao { get; protected set; }

        public string TituloMotivoRejeicao
        {
            get { return GetProperty(() => TituloMotivoRejeicao); }
            set { SetProperty(() => TituloMotivoRejeicao, value); }
        }

        public bool Rejeitado
        {
            get { return GetProperty(() => Rejeitado); }
            set { SetProperty(() => Rejeitado, value); }
        }

        public bool ConsumoInterno
        {
            get { return GetProperty(() => ConsumoInterno); }
            set { SetProperty(() => ConsumoInterno, value); }
        }

        public int Coluna
        {
            get { return GetProperty(() => Coluna); }
            set { SetProperty(() => Coluna, value); }
        }

        /// <summary>
        /// When no configuration has been loaded (ConfiguracaoDto null), this returns true, so the
        /// column layout falls back to restaurant mode.
        /// </summary>
        private static bool IsRestaurante
        {
            get { return DadosSistema.ConfiguracaoDto == null || DadosSistema.ConfiguracaoDto.Saida.Ifood.IsRestaurante.Valor; }
        }

        /// <summary>
        /// Define em qual coluna o pedido aparece no monitor sem automatizacao.
        /// </summary>
        private static int ObterColuna(SituacaoPedidoIfood situacao)
        {
            // Restaurant mode spreads states over four columns: Placed goes to 0, Confirmed and
            // the separation and handshake states go to 1, dispatch and delivery states go to 2,
            // and ReadyForPickup goes to 3. Otherwise every listed active state goes to 2. Any
            // state not listed, such as Cancelled, goes to 3 in both modes.
            switch (situacao)
            {
                case SituacaoPedidoIfood.Placed:
                    return IsRestaurante ? 0 : 2;
                case SituacaoPedidoIfood.Confirmed:
                case SituacaoPedidoIfood.SeparationStarted:
                case SituacaoPedidoIfood.HandshakeDispute:
                case SituacaoPedidoIfood.HandshakeSettlement:
                    return IsRestaurante ? 1 : 2;
                case SituacaoPedidoIfood.Dispatched:
                case SituacaoPedidoIfood.DeliveryAccepted:
                case SituacaoPedidoIfood.DeliveryRequested:
                    return 2;
                case SituacaoPedidoIfood.ReadyForPickup:
                    return IsRestaurante ? 3 : 2;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Dto is assigned first because every following line reads back through the Dto property;
        /// a null argument throws at the first Dto member access.
        /// </summary>
        public void AtualizarDto(PedidoIfoodDto pedidoIfoodDto)
        {
            Dto = pedidoIfoodDto;
            SolicitadoEntregador = Dto.SolicitadoEntregador;
            // The delivery address is shown only when Entrega is not the
            // PedidoIfoodDeliveryDtoNull placeholder type.
            MostrarEnderecoEntrega = Dto.Entrega.IsNot<PedidoIfoodDeliveryDtoNull>();
            Tipo = Dto.Tipo.RetornarDescricao();
            Situacao = Dto.Situacao.RetornarDescricao();
            ParaEntregar = Dto.Tipo == TipoPedidoIfood.Delivery;
            ParaRetirar = Dto.Tipo == TipoPedidoIfood.Takeout;
            // DateTime.MinValue marks an order with no pickup time set.
            PossuiDataRetirada = Dto.Retirada.DataHora > System.DateTime.MinValue;
            ConsumoInterno = Dto.Tipo == TipoPedidoIfood.Indoor;
            // An order counts as rejected when it is cancelled or when it carries any rejection
            // text. The title then depends only on cancellation, so a non-cancelled order with
            // text is titled as having unmapped items.
            Rejeitado = Dto.Situacao == SituacaoPedidoIfood.Cancelled || !string.IsNullOrWhiteSpace(Dto.MotivoRejeicao);
            TituloMotivoRejeicao = Dto.Situacao == SituacaoPedidoIfood.Cancelled ? "Pedido rejeitado" : "Itens não mapeados no sistema";
            // Example: "Itens:\r\n\r\n- X: Y" yields two lines, "Itens:" and "- X: Y"; the
            // trailing \r is trimmed and the blank line is dropped. ToList runs the query once, so
            // bindings don't re-split the text.
            LinhasMotivoRejeicao = (Dto.MotivoRejeicao ?? string.Empty)
                .Split('\n')
                .Select(linha => linha.TrimEnd('\r'))
                .Where(linha => !string.IsNullOrWhiteSpace(linha))
                .Select(LinhaMotivoRejeicao.Criar)
                .ToList();
            // The column is taken from Situacao, independent of the order type.
            Coluna = ObterColuna(Dto.Situacao);
        }
    }

    /// <summary>
    /// Uma linha do motivo da rejeição que o iFood devolve.
    /// </summary>
    public class LinhaMotivoRejeicao
    {
        /// <summary>
        /// The substring offsets in Criar add its length (2), so the separator stays in Texto.
        /// </summary>
        private const string Separador = ": ";

        private LinhaMotivoRejeicao(string texto, string destaque)
        {
            Texto = texto;
            Destaque = destaque;
        }

        /// <summary>
        /// Parte comum da linha, exibida normalmente.
        /// </summary>
        public string Texto { get; }

        /// <summary>
        /// Nome do item do pedido, exibido em negrito. Vazio quando a linha é só de localização.
        /// </summary>
        public string Destaque { get; }

        /// <summary>
        /// Separa o nome do item (em negrito) do cardápio que o iFood lista depois de ":".
        /// </summary>
        public static LinhaMotivoRejeicao Criar(string linha)
        {
            // Only lines starting with "- " are split, at the last ": ". For "- Pizza: Calabresa:
            // Grande", Texto is "- Pizza: Calabresa: " and Destaque is "Grande". Lines without "-
            // " or without ": " keep the whole text in Texto and get an empty Destaque.
            var separador = linha.StartsWith("- ", System.StringComparison.Ordinal) ? linha.LastIndexOf(Separador, System.StringComparison.Ordinal) : -1;
            if (separador >= 0)
            {
                return new LinhaMotivoRejeicao(linha.Substring(0, separador + Separador.Length), linha.Substring(separador + Separador.Length));
            }
            return new LinhaMotivoRejeicao(linha, string.Empty);
        }
    }

    /// <summary>
    /// Opção atribuível nas telas de de-para. <see cref="CodigoProduto"/> indica qual produto do
    /// catálogo do iFood foi informado, quando o item é mapeado por ``upsellingItem``; vazio para o catálogo interno.
    /// </summary>
    public class OpcaoRemapeamento
    {
        /// <summary>
        /// Código reservado para pausar o item no iFood, e não para atribuir outro.
        /// </summary>
        public const string CodigoPausar = "pausar";

        /// <summary>
        /// By default an option has no product code, is of type Item and has no price.
        /// </summary>
        public OpcaoRemapeamento(string codigo, string descricao, string codigoProduto = "", TipoComplementoIfood tipo = TipoComplementoIfood.Item, decimal? preco = null)
        {
            Codigo = codigo;
            Descricao = descricao;
            CodigoProduto = codigoProduto;
            Tipo = tipo;
            Preco = preco;
        }

        public string Codigo { get; }

        public string Descricao { get; }

        public string CodigoProduto { get; }

        /// <summary>
        /// Perfil do produto selecionado, para informar o tipo do novo complemento.
        /// </summary>
        public TipoComplementoIfood Tipo { get; }

        /// <summary>
        /// Preço do produto, usado para informar <c>unitPrice</c> ao iFood. Vazio quando o preço é
        /// controlado pelo preço do pai (<c>priceFactor</c>).
        /// </summary>
        public decimal? Preco { get; }

        /// <summary>
        /// A null price gives an empty string; 12.5m gives "R$ 12,50" in Brazilian currency format.
        /// </summary>
        public static string FormatarPreco(decimal? preco)
        {
            if (!preco.HasValue)
            {
                return string.Empty;
            }
            return preco.Value.ToString("C2", new System.Globalization.CultureInfo("pt-BR"));
        }

        /// <summary>
        /// The empty code makes Alterar false on the remapping view models, and ParaDto sends it as
        /// an empty string.
        /// </summary>
        public static OpcaoRemapeamento NaoAlterar()
        {
            return new OpcaoRemapeamento(string.Empty, "Não alterar");
        }

        /// <summary>
        /// Inside these view models "pausar" is handled like any other non-empty code: Alterar is
        /// true when it differs from the current code.
        /// </summary>
        public static OpcaoRemapeamento Pausar()
        {
            return new OpcaoRemapeamento(CodigoPausar, "Pausar no iFood");
        }
    }

    public class RemapeamentoCategoriaViewModel : BindableBase
    {
        /// <summary>
        /// Destinations are looked up by Codigo each time the category selection changes.
        /// </summary>
        private readonly List<RemapeamentoDestinoIfoodDto> _destinos;
        /// <summary>
        /// Fixed at construction time: whether the category's current code exists among the
        /// destinations. It only matters when no new code is selected.
        /// </summary>
        private readonly bool _vinculado;
        private readonly System.Action _aoAlterar;

        /// <summary>
        /// Each item is flagged as linked when any destination lists an item with that item's
        /// CodigoAtual. The summary lookup, the change callback and the complements dictionary are
        /// passed through to every item.
        /// </summary>
        public RemapeamentoCategoriaViewModel(RemapeamentoCategoriaIfoodDto dto, List<OpcaoRemapeamento> opcoes,
            List<RemapeamentoDestinoIfoodDto> destinos, System.Func<string, bool, string, System.Threading.Tasks.Task<ResumoRemapeamentoIfoodDto>> obterResumo,
            System.Action aoAlterar, System.Collections.Generic.IDictionary<string, RemapeamentoComplementoViewModel> complementos)
        {
            Dto = dto;
            Opcoes = opcoes;
            _destinos = destinos;
            _aoAlterar = aoAlterar;
            _vinculado = destinos.Any(x => x.Codigo == dto.CodigoAtual);
            Itens = dto.Itens.Select(item =>
                new RemapeamentoItemViewModel(item, dto.CatalogId, destinos.Any(destino => destino.Itens.Any(x => x.Codigo == item.CodigoAtual)), obterResumo, aoAlterar, complementos)).ToList();
            // Codigo is set last because its setter runs AtualizarDestino, which iterates Itens.
            // DevExpress SetProperty runs the callback only when the value changes, so a null
            // dto.Codigo leaves Situacao unset at this point.
            Codigo = dto.Codigo;
        }

        public RemapeamentoCategoriaIfoodDto Dto { get; }

        public List<OpcaoRemapeamento> Opcoes { get; }

        public List<RemapeamentoItemViewModel> Itens { get; }

        public string Descricao
        {
            // Nome "Bebidas" with Contexto "Almoço" becomes "Bebidas (Almoço)"; an empty Contexto
            // shows only the name.
            get { return string.IsNullOrEmpty(Dto.Contexto) ? Dto.Nome : string.Format("{0} ({1})", Dto.Nome, Dto.Contexto); }
        }

        /// <summary>
        /// Modelo que o iFood informa na categoria (p.ex. ``PIZZA``), exibido como informativo de pizza.
        /// </summary>
        public string Modelo
        {
            // Only the exact value "PIZZA" maps to "Pizza"; any other model shows nothing.
            get { return Dto.Modelo == "PIZZA" ? "Pizza" : string.Empty; }
        }

        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value, AtualizarDestino); }
        }

        public string Situacao
        {
            get { return GetProperty(() => Situacao); }
            private set { SetProperty(() => Situacao, value); }
        }

        public bool Pendente
        {
            get { return GetProperty(() => Pendente); }
            private set { SetProperty(() => Pendente, value); }
        }

        public bool Alerta { get { return false; } }

        /// <summary>
        /// True only when a code is chosen and it differs from the current one; choosing "Não
        /// alterar" (empty code) gives false.
        /// </summary>
        public bool Alterar { get { return !string.IsNullOrEmpty(Codigo) && Codigo != Dto.CodigoAtual; } }

        private void AtualizarDestino()
        {
            // selecionada is null when Codigo is empty or not among the destinations, and that
            // null is still passed to every item.
            var selecionada = _destinos.FirstOrDefault(x => x.Codigo == Codigo);
            foreach (var item in Itens)
            {
                item.DefinirDestino(selecionada);
            }

            // Pendente is cleared first, so only the no-match branch leaves it true. A chosen code
            // gives "Já vinculada" or "Será atualizada"; no code gives "Vinculada" when the
            // current code was found, otherwise "Sem correspondência".
            Pendente = false;
            if (!string.IsNullOrEmpty(Codigo))
            {
                Situacao = Codigo == Dto.CodigoAtual ? "Já vinculada" : "Será atualizada";
            }
            else if (_vinculado)
            {
                Situacao = "Vinculada";
            }
            else
            {
                Situacao = "Sem correspondência";
                Pendente = true;
            }
            // The callback fires after Situacao and Pendente are updated, so listeners read the
            // new state.
            _aoAlterar?.Invoke();
        }

        /// <summary>
        /// A null Codigo is sent as an empty string, and each item serializes itself through its
        /// own ParaDto.
        /// </summary>
        public RemapeamentoCategoriaIfoodDto ParaDto()
        {
            return new RemapeamentoCategoriaIfoodDto
            {
                CatalogId = Dto.CatalogId,
                CategoryId = Dto.CategoryId,
                Nome = Dto.Nome,
                Codigo = Codigo ?? string.Empty,
                Itens = Itens.Select(item => item.ParaDto()).ToList()
            };
        }
    }

    public class RemapeamentoComplementoViewModel : BindableBase
    {
        private readonly bool _vinculado;
        private readonly System.Func<string, TipoComplementoIfood, System.Threading.Tasks.Task<ResumoRemapeamentoIfoodDto>> _obterResumo;
        private readonly System.Action _aoAlterar;

        public RemapeamentoComplementoViewModel(RemapeamentoComplementoIfoodDto dto, List<RemapeamentoOpcaoIfoodDto> opcoes,
            System.Func<string, TipoComplementoIfood, System.Threading.Tasks.Task<ResumoRemapeamentoIfoodDto>> obterResumo,
            System.Action aoAlterar)
        {
            Dto = dto;
            _obterResumo = obterResumo;
            _aoAlterar = aoAlterar;
            Resumo = new ResumoRemapeamentoViewModel();
            // The summary command is enabled only while a code is selected.
            ResumoCommand = new AsyncCommand(AbrirResumo, () => PodeVerResumo);
            // A priced complement (Preco not zero) only offers options of type Item; a free one
            // offers every option. With Preco 3.50, for example, only Item options remain.
            // _vinculado is checked against this filtered list.
            var candidatos = opcoes.Where(x => dto.Preco == 0m || x.Tipo == TipoComplementoIfood.Item).ToList();
            _vinculado = candidatos.Any(x => x.Codigo == dto.CodigoAtual);
            // "Não alterar" is always the first entry; the other labels read "type description:
            // option description".
            Opcoes = new[] { OpcaoRemapeamento.NaoAlterar() }.Concat(candidatos.Select(x => new OpcaoRemapeamento(x.Codigo, string.Format("{0}: {1}", x.Tipo.RetornarDescricao(), x.Descricao), x.CodigoProduto, x.Tipo, x.Preco))).ToList();
            // Set last so that Resumo and Opcoes already exist when AoAlterarCodigo and the price
            // properties run.
            Codigo = dto.Codigo;
        }

        public RemapeamentoComplementoIfoodDto Dto { get; }

        public List<OpcaoRemapeamento> Opcoes { get; }

        public ResumoRemapeamentoViewModel Resumo { get; }

        public System.Windows.Input.ICommand ResumoCommand { get; }

        /// <summary>
        /// Item com preço, que vira adicional no de-para.
        /// </summary>
        public string TipoIfood
        {
            // Only a positive price counts as "Adicional"; zero or negative counts as
            // "Complemento".
            get { return Dto.Preco > 0m ? "Adicional" : "Complemento"; }
        }

        public string ItensTexto
        {
            // 1 gives "1 item", 3 gives "3 itens", 0 gives "0 itens".
            get { return Dto.Itens == 1 ? "1 item" : Dto.Itens + " itens"; }
        }

        public string GruposTexto
        {
            // For example "3 itens · Molhos, Bordas".
            get { return string.Format("{0} · {1}", ItensTexto, string.Join(", ", Dto.Grupos)); }
        }

        public string GruposDica
        {
            get { return string.Format("Aparece em {0} do iFood{1}Grupos: {2}", ItensTexto, System.Environment.NewLine, string.Join(", ", Dto.Grupos)); }
        }

        public string CompartilhadoTexto
        {
            // With Itens = 3 this gives "também em outros 2 itens"; 1 or fewer gives an empty
            // string.
            get { return Dto.Itens <= 1 ? string.Empty : "também em outros " + (Dto.Itens - 1) + " itens"; }
        }

        public bool Pago
        {
            get { return Dto.Preco > 0m; }
        }

        private decimal? PrecoSistema
        {
            // Null when no option has the selected code or when that option has no price.
            get { return Opcoes.FirstOrDefault(x => x.Codigo == Codigo)?.Preco; }
        }

        public string PrecoSistemaTexto
        {
            get { return string.IsNullOrEmpty(Codigo) ? string.Empty : OpcaoRemapeamento.FormatarPreco(PrecoSistema); }
        }

        /// <summary>
        /// Indica que o preço do item no iFood é diferente do preço do sistema.
        /// </summary>
        public bool PrecoDiferente
        {
            // iFood price 5.00 against a system price of 4.50 gives true; an option without a
            // price never counts as different.
            get { return !string.IsNullOrEmpty(Codigo) && PrecoSistema.HasValue && PrecoSistema.Value != Dto.Preco; }
        }

        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value, AoAlterarCodigo); }
        }

        public string Situacao
        {
            get { return GetProperty(() => Situacao); }
            private set { SetProperty(() => Situacao, value); }
        }

        public bool Pendente
        {
            get { return GetProperty(() => Pendente); }
            private set { SetProperty(() => Pendente, value); }
        }

        public bool Alerta { get { return false; } }

        /// <summary>
        /// O resumo só existe para o sistema; o código livre não pertence ao cardápio.
        /// </summary>
        public bool PodeVerResumo
        {
            get { return !string.IsNullOrEmpty(Codigo); }
        }

        public bool Alterar { get { return !string.IsNullOrEmpty(Codigo) && Codigo != Dto.CodigoAtual; } }

        /// <summary>
        /// A code that is not among Opcoes falls back to Item, the same type the "Não alterar"
        /// option carries by default.
        /// </summary>
        private TipoComplementoIfood TipoSelecionado
        {
            get
            {
                var opcao = Opcoes.FirstOrDefault(x => x.Codigo == Codigo);
                return MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.IsNull(opcao) ? TipoComplementoIfood.Item : opcao.Tipo;
            }
        }

        private System.Threading.Tasks.Task AbrirResumo()
        {
            // A factory is passed, so the lookup uses Codigo and TipoSelecionado as they are when
            // Abrir runs it.
            return Resumo.Abrir(() => _obterResumo(Codigo, TipoSelecionado));
        }

        private void AoAlterarCodigo()
        {
            // O overlay lembra o item anterior; na lista cada linha tem o seu próprio.
            Resumo.Aberto = false;
            // Both properties are computed from Codigo, and SetProperty only notifies Codigo, so
            // they are raised by hand.
            RaisePropertyChanged(() => PrecoSistemaTexto);
            RaisePropertyChanged(() => PrecoDiferente);
            Pendente = false;
            if (!string.IsNullOrEmpty(Codigo))
            {
                // The branches match the category's: a chosen code gives "Já vinculado" or "Será
                // atualizado"; no code gives "Vinculado" or the pending "Sem correspondência".
                Situacao = Codigo == Dto.CodigoAtual ? "Já vinculado" : "Será atualizado";
            }
            else if (_vinculado)
            {
                Situacao = "Vinculado";
            }
            else
            {
                Situacao = "Sem correspondência";
                Pendente = true;
            }
            _aoAlterar?.Invoke();
        }

        public RemapeamentoComplementoIfoodDto ParaDto()
        {
            // The type sent is TipoSelecionado, so a code that is not in the options list goes out
            // as Item.
            return new RemapeamentoComplementoIfoodDto { ProductId = Dto.ProductId, Nome = Dto.Nome, Codigo = Codigo ?? string.Empty, Tipo = TipoSelecionado };
        }
    }
}
