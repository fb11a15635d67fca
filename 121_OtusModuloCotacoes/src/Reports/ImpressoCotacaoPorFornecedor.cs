/*
 * Prints a purchase quotation grouped by winning supplier. Evaluations from the inherited
 * Apuracoes that have a winner are grouped by winning participant, and groups whose participant
 * cannot be resolved are dropped; the rest are sorted by supplier name. Each group writes, in
 * order: a shaded supplier contact row, a column header row, one row per item, a footer row with
 * terms, any generated purchase order and the supplier total, and a spacer row. When no group
 * remains, a single message row replaces the whole content.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Cotacoes.Reports
{
    public class ImpressoCotacaoPorFornecedor : ImpressoCotacaoBase
    {
        public ImpressoCotacaoPorFornecedor(CotacaoDto cotacaoDto, IEnumerable<ApuracaoItemDto> apuracoesAtuais = null)
            : base(cotacaoDto, apuracoesAtuais)
        {
        }

        public override string Descricao => "Cotação por fornecedor vencedor";

        protected override string Titulo => "Cotação de compra - itens por fornecedor vencedor";

        protected override void MontarConteudo(XRTable tabela, float larguraUtil)
        {
            // ObterParticipante can yield null, so those groups are filtered out before the
            // OrderBy reads Participante.Fornecedor.Nome.
            var grupos = Apuracoes
                .Where(x => x.PossuiVencedor)
                .GroupBy(x => x.ParticipanteVencedorReferencia)
                .Select(g => new { Participante = ObterParticipante(g.Key), Apuracoes = g.ToList() })
                .Where(g => g.Participante != null)
                .OrderBy(g => g.Participante.Fornecedor.Nome)
                .ToList();

            if (!grupos.Any())
            {
                CriarCelula(CriarLinha(tabela), "Nenhum item da cotação possui fornecedor vencedor. Faça a apuração antes de imprimir.", larguraUtil, align: TextAlignment.MiddleLeft);
                return;
            }

            // The description column takes whatever is left after quantity (90), unit price (110)
            // and total (110); for example, larguraUtil 650 leaves 340. The footer reuses
            // larguraDescricao + 90 so its cells line up with these columns.
            float larguraDescricao = larguraUtil - 90f - 110f - 110f;
            // This list is built once, outside the supplier loop, and each supplier's order lookup
            // reuses it.
            var pedidosGerados = HelperIEnumerable.ToListEmptyWhenNull(CotacaoDto.PedidosCompraGerados);

            foreach (var grupo in grupos)
            {
                var participante = grupo.Participante;
                var fornecedor = participante.Fornecedor;
                XRTableRow linhaFornecedor = CriarLinha(tabela);
                var informacoes = fornecedor.Nome;
                if (!string.IsNullOrWhiteSpace(fornecedor.Documento)) informacoes += $"   |   {Formatacoes.FormatarCpfCnpj(fornecedor.Documento)}";
                if (!string.IsNullOrWhiteSpace(fornecedor.Telefone)) informacoes += $"   |   {FormatarTelefone(fornecedor.Telefone)}";
                if (!string.IsNullOrWhiteSpace(fornecedor.Email)) informacoes += $"   |   {fornecedor.Email}";
                CriarCelula(linhaFornecedor, informacoes, larguraUtil, bold: true, align: TextAlignment.MiddleLeft, corFundo: CorCabecalho);

                XRTableRow cabecalho = CriarLinha(tabela);
                CriarCelula(cabecalho, "Item", larguraDescricao, bold: true, align: TextAlignment.MiddleLeft);
                CriarCelula(cabecalho, "Qtde", 90f, bold: true, align: TextAlignment.MiddleCenter);
                CriarCelula(cabecalho, "Preço unitário", 110f, bold: true, align: TextAlignment.MiddleRight);
                CriarCelula(cabecalho, "Total", 110f, bold: true, align: TextAlignment.MiddleRight);

                decimal totalFornecedor = 0;

                foreach (var apuracao in grupo.Apuracoes)
                {
                    // An evaluation whose item is not found in the quotation is skipped and adds
                    // nothing to the supplier total.
                    var item = HelperIEnumerable.ToListEmptyWhenNull(CotacaoDto.Itens).FirstOrDefault(x => x.Id == apuracao.ItemCotacaoReferencia);
                    if (item == null) continue;
                    var proposta = ObterProposta(participante, item.Id);

                    var quantidadeCotada = item.Quantidade;
                    // The quantity is rounded up to the supplier's sales multiple. For example, 10
                    // requested with a multiple of 6 gives Ceiling(10/6) = 2, so 12. With no
                    // proposal or a zero multiple, the requested quantity stands.
                    if (proposta != null && proposta.MultiploVenda > 0)
                        quantidadeCotada = decimal.Ceiling(quantidadeCotada / proposta.MultiploVenda) * proposta.MultiploVenda;

                    // The total uses the rounded quantity, so a unit price of 5 on 12 units gives
                    // 60, not 50.
                    var totalItem = apuracao.PrecoUnitario * quantidadeCotada;
                    totalFornecedor += totalItem;

                    var descricao = item.Descricao;
                    // The brand note is added only when the offered brand differs from the item's
                    // brand, ignoring case.
                    if (proposta != null && !string.IsNullOrWhiteSpace(proposta.MarcaOfertada) && !proposta.MarcaOfertada.Equals(item.Marca, System.StringComparison.OrdinalIgnoreCase))
                        descricao += $" (marca ofertada: {proposta.MarcaOfertada})";

                    // The quantity can differ only when rounding happened, which needs a non-null
                    // proposal with a positive multiple, so proposta is not null inside this
                    // block.
                    if (quantidadeCotada != item.Quantidade)
                    {
                        var quantidadePedida = $"{item.Quantidade:N2} {item.UnidadeMedida}".Trim();
                        descricao += $" (múltiplo de {proposta.MultiploVenda:N2} — cotado {quantidadePedida})";
                    }
                    if (apuracao.DecisaoManual) descricao += "  *decisão manual";

                    var linha = CriarLinha(tabela);
                    var celulaDescricao = CriarCelula(linha, descricao, larguraDescricao, align: TextAlignment.MiddleLeft);
                    // The added notes can make the description long, so wrapping and growing let
                    // the row get taller instead of cutting the text.
                    celulaDescricao.WordWrap = true;
                    celulaDescricao.CanGrow = true;
                    CriarCelula(linha, $"{quantidadeCotada:N2} {item.UnidadeMedida}".Trim(), 90f, align: TextAlignment.MiddleCenter);
                    CriarCelula(linha, $"{apuracao.PrecoUnitario:C}", 110f, align: TextAlignment.MiddleRight);
                    CriarCelula(linha, $"{totalItem:C}", 110f, align: TextAlignment.MiddleRight);
                }

                var resposta = participante.RespostaCorrente;
                var condicoes = new List<string>();
                // Terms appear only when the participant has a response. Delivery and other costs
                // are left out at zero, while payment falls back to "à vista" and freight to
                // "incluso".
                if (participante.PossuiResposta)
                {
                    if (resposta.PrazoEntregaDias > 0) condicoes.Add($"Entrega em {resposta.PrazoEntregaDias} dia(s)");
                    condicoes.Add(resposta.CondicaoPagamentoDias > 0 ? $"Pagamento em {resposta.CondicaoPagamentoDias} dia(s)" : "Pagamento à vista");
                    condicoes.Add(resposta.ValorFrete > 0 ? $"Frete {resposta.ValorFrete:C} ({resposta.TipoFrete.RetornarDescricao()})" : "Frete incluso");
                    if (resposta.ValorOutrosCustos > 0) condicoes.Add($"Outros custos {resposta.ValorOutrosCustos:C}");
                }

                // The purchase order is matched by participant Id, and only the first match is
                // shown.
                var pedidoGerado = pedidosGerados.FirstOrDefault(x => x.ParticipanteReferencia == participante.Id);
                if (pedidoGerado != null) condicoes.Add($"Pedido de compra gerado: {pedidoGerado.Numero}");

                XRTableRow totalFornecedorLinha = CriarLinha(tabela);
                CriarCelula(totalFornecedorLinha, string.Join("   |   ", condicoes), larguraDescricao + 90f, align: TextAlignment.MiddleLeft);
                CriarCelula(totalFornecedorLinha, "Total do fornecedor", 110f, bold: true, align: TextAlignment.MiddleRight);
                CriarCelula(totalFornecedorLinha, $"{totalFornecedor:C}", 110f, bold: true, align: TextAlignment.MiddleRight, corFundo: CorVencedor);

                // A short borderless row separates one supplier block from the next.
                XRTableRow espaco = CriarLinha(tabela);
                espaco.HeightF = 12f;
                CriarCelula(espaco, string.Empty, larguraUtil, align: TextAlignment.MiddleLeft).Borders = DevExpress.XtraPrinting.BorderSide.None;
            }
        }

        /// <summary>
        /// Strips everything but digits and formats by digit count. Eleven digits, such as
        /// 11987654321, give (11) 98765-4321; ten give (xx) xxxx-xxxx; nine and eight are split
        /// without an area code. Any other length returns the input unchanged. The caller only
        /// passes non-blank values.
        /// </summary>
        private static string FormatarTelefone(string telefone)
        {
            var digitos = new string(telefone.Where(char.IsDigit).ToArray());
            if (digitos.Length == 11) return $"({digitos.Substring(0, 2)}) {digitos.Substring(2, 5)}-{digitos.Substring(7)}";
            if (digitos.Length == 10) return $"({digitos.Substring(0, 2)}) {digitos.Substring(2, 4)}-{digitos.Substring(6)}";
            if (digitos.Length == 9) return $"{digitos.Substring(0, 5)}-{digitos.Substring(5)}";
            if (digitos.Length == 8) return $"{digitos.Substring(0, 4)}-{digitos.Substring(4)}";
            return telefone;
        }
    }
}
