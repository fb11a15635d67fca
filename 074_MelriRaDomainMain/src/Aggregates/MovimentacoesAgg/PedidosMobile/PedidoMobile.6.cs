/*
 * Turns a mobile order into a sales auxiliary document and decides the buyer-presence indicator
 * for its invoice. CriarDocumentoAuxiliarVenda loads the payment form, customer, price table and
 * seller through the order's read repositories. It settles the freight modality and spreads the
 * freight across the items, then feeds everything through the movement factory's fluent builder
 * before computing totals. The presence method checks the emitter's sales flags first and then
 * compares the buyer's and emitter's state codes. A vehicle, machine and equipment helper renders
 * optional fields as a single labelled text line.
 */
#region Imports

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MongoDB.Bson;
using System;
using System.Linq;

#endregion

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        /// <summary>
        /// Builds a text of "Label: value " pairs, each ending in a space, so a non-empty result
        /// always has a trailing space.
        /// </summary>
        private string ObterDadosVeiculoMaquinaEquipamento(MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.DadosVeiculoMaquinaEquipamento dadosVeiculoMaquinaEquipamento)
        {
            string dadosAdicionaisComplementar = "";

            // A null argument yields an empty string; otherwise the values are read from the
            // order's own DadosVeiculoMaquinaEquipamento property.
            if (dadosVeiculoMaquinaEquipamento == null)
                return dadosAdicionaisComplementar;

            var dados = this.DadosVeiculoMaquinaEquipamento;

            if (!string.IsNullOrEmpty(dados.RazaoSocial))
                dadosAdicionaisComplementar = string.Concat(dadosAdicionaisComplementar, string.Format("Razão Social: {0} ", dados.RazaoSocial));

            if (!string.IsNullOrEmpty(dados.InscricaoEstadual))
                dadosAdicionaisComplementar = string.Concat(dadosAdicionaisComplementar, string.Format("Inscrição Estadual: {0} ", dados.InscricaoEstadual));

            if (!string.IsNullOrEmpty(dados.Cnpj))
                dadosAdicionaisComplementar = string.Concat(dadosAdicionaisComplementar, string.Format("CNPJ: {0} ", dados.Cnpj));

            if (!string.IsNullOrEmpty(dados.Cpf))
                dadosAdicionaisComplementar = string.Concat(dadosAdicionaisComplementar, string.Format("CPF: {0} ", dados.Cpf));

            if (!string.IsNullOrEmpty(dados.Placa))
                dadosAdicionaisComplementar = string.Concat(dadosAdicionaisComplementar, string.Format("Placa: {0} ", dados.Placa));

            // Zero is treated as "not informed", so a real zero odometer reading is never printed.
            if (dados.Quilometragem != decimal.Zero)
                dadosAdicionaisComplementar = string.Concat(dadosAdicionaisComplementar, string.Format("Quilometragem: {0} ", (object) dados.Quilometragem));

            if (!string.IsNullOrEmpty(dados.UnidadeConsumidora))
                dadosAdicionaisComplementar = string.Concat(dadosAdicionaisComplementar, string.Format("Unidade Consumidora: {0} ", dados.UnidadeConsumidora));

            // The n2 format gives two decimals with culture-dependent grouping. For example,
            // 1234.5 becomes "Horímetro: 1,234.50 " under a culture using comma grouping and dot
            // decimal.
            if (dados.Horimetro != decimal.Zero)
                dadosAdicionaisComplementar = string.Concat(dadosAdicionaisComplementar, string.Format("Horímetro: {0:n2} ", (object) dados.Horimetro));

            if (!string.IsNullOrEmpty(dados.Observacao))
                dadosAdicionaisComplementar = string.Concat(dadosAdicionaisComplementar, string.Format("Observação: {0} ", dados.Observacao));

            return dadosAdicionaisComplementar;
        }

        /// <summary>
        /// Cria um documento auxiliar de venda apartir do tipo de movimentação do PedidoMobile e partir do mesmo
        /// </summary>
        /// <returns>Retorna o Documento de Venda</returns>
        public virtual DocumentoAuxiliarVenda CriarDocumentoAuxiliarVenda()
        {
            var formaPagamento = this.FormaPagamentoRepositoryRead.GetById(this.FormaPagamentoId);
            var frete = this.Frete != 9 || !this.ValorFrete.Equals(decimal.Zero) ? this.Frete : 9;
            // The factory receives the freight amount before resolving the modality from the code,
            // so the lookup can take the amount into account.
            var modalidadeFrete = (ModalidadeFrete) ModalidadeFreteFactory.Init().AtribuirValorFrete(this.ValorFrete).ObterPorValor(frete);

            // With no modality, or the no-freight modality, the order's freight is zeroed. The
            // apportioning below then spreads zero, and the document carries no freight.
            if (modalidadeFrete == null || HelperObject.Is<SemFrete>(modalidadeFrete))
                this.ValorFrete = decimal.Zero;

            // An order without a customer falls back to the default consumer from the
            // configuration, so the recipient is looked up by that id.
            var pessoaId = this.PessoaId == ObjectId.Empty ? this.ConfiguracaoRepositoryRead.ObterConfiguracao().ConsumidorPadrao.Id : this.PessoaId;
            var pessoa = this.PessoaRepositoryRead.GetById(pessoaId);
            var tabelaPreco = this.TabelaPrecoRepositoryRead.GetById(this.TabelaPrecoId);
            var vendedor = this.PessoaRepositoryRead.GetById(this.VendedorId);
            var itens = this.ObterItens(TipoMovimentacao.VendaOrcamento);

            // Freight is apportioned only among items with a positive ValorTotal, using ValorTotal
            // as the basis, and each share is written into the item's ValorFrete. This must run
            // after the zeroing above and before the items are handed to the builder.
            ItemHelper.Ratear(itens.Where(x => x.ValorTotal > decimal.Zero).OfType<IItemDocumentoAuxiliar>(), x => x.ValorTotal, (x, valor) => x.ValorFrete = valor, this.ValorFrete);

            // The cast to MovimentacaoFactory after AtribuirModalidadeFrete gives access to the
            // movement-specific setters. The seller and recipient are passed as nullable ids when
            // not found. The price table is rebuilt as a new object carrying the stored Id, Ativo
            // and Versao, and its discount flag is set only when its type is Desconto. Financial
            // entries are generated only when merchandising/bonus is disabled. The final "as"
            // yields null if the built object is not a DocumentoAuxiliarVenda.
            var documentoAuxiliarVenda = ((MovimentacaoFactory) MovimentacaoFactory.Init().SetarAtivo(true)
                .AtribuirTipoMovimentacao(TipoMovimentacao.VendaOrcamento)
                .AtribuirNumeroPedido(this.NumeroPedido)
                .AtribuirObservacao(this.Observacao)
                .AtribuirCfop(this.Cfop)
                .AtribuirEmitente(this.Emitente.Id)
                .AtribuirPrioridade(PrioridadeFactory.Init().ObterPorValor(2))
                .AtribuirPessoaComprador(this.PessoaComprador.Id)
                .AtribuirDataHoraEmissao(this.DataHoraCadastro.ToLocalTime())
                .AtribuirDadosAdicionaisComplementar(this.ObterDadosAdicionaisComplementar())
                .AtribuirModalidadeFrete(modalidadeFrete))
                .AdicionarItens(itens)
                .AtribuirVendedor(vendedor?.Id)
                .AtribuirTabelaPreco(tabelaPreco == null ? null : ((EntityBaseFactory<TabelaPrecoFactory>) TabelaPrecoFactory.Init()
                    .AtribuirNome(tabelaPreco.Nome)
                    .AtribuirDescricao(tabelaPreco.Descricao)
                    .AtribuirPercentual(tabelaPreco.Tipo.Percentual)
                    .AtribuirArredondamento(tabelaPreco.Tipo.Arredondamento)
                    .AtribuirPadrao(tabelaPreco.Padrao)
                    .AtribuirDesconto(HelperObject.Is<Desconto>(tabelaPreco.Tipo)))
                    .SetarId(tabelaPreco.Id)
                    .SetarAtivo(tabelaPreco.Ativo)
                    .SetarVersao(tabelaPreco.Versao)
                    .RetornarObjetoCriado())
                .AtribuirDesconto(this.Desconto.GetValueOrDefault())
                .AtribuirAcrescimo(this.Acrescimo.GetValueOrDefault())
                .AtribuirValorTotalLiquido(this.ValorTotal)
                .AtribuirTransportadora(this.TransportadoraId)
                .AtribuirGerarFinanceiro(!this.HabilitarMerchanBonificacao)
                .AtribuirHabilitarMerchanBonificacao(this.HabilitarMerchanBonificacao)
                .AtribuirPessoaDestinatario(pessoa?.Id)
                .AtribuirInformacaoInteresseFiscoPisCofins(this.ObterInformacaoInteresseFiscoPisCofins(itens))
                .AtribuirFormaPagamento(formaPagamento)
                .RetornarObjetoCriado() as DocumentoAuxiliarVenda;

            // Totals are computed only after all items, discount, surcharge and freight have been
            // assigned, since they depend on those values.
            HelperObject.To<DocumentoAuxiliarVendaBase>(documentoAuxiliarVenda).CalcularTotais();

            return documentoAuxiliarVenda;
        }

        /// <summary>
        /// Reterá o indicador de presença no código da NFC-e se a nota fiscal está sendo emitida na modalidade presencial
        /// ou se as condições de venda são em conformidade com o consumidor estar na loja ao finalizar a venda.
        /// </summary>
        public virtual IndicadorPresencaComprador ObterIndicadorPresencaComprador(Emitente emitente)
        {
            // Internet sales are checked first, so an emitter flagged for both internet and
            // non-presential sales gets the internet indicator.
            if (emitente.VendaPelaInternet)
            {
                return new OperacaoNaoPresencialPelaInternet();
            }

            if (emitente.VendaNaoPresencial)
            {
                return new OperacaoNaoPresencialOutros();
            }

            // Each state code is taken through null-conditional access, so a missing address,
            // municipality or state yields null instead of throwing.
            var enderecoComprador = HelperObject.To<EnderecoNacional>(this.PessoaComprador.Enderecos.Principal);
            var ufComprador = enderecoComprador?.Municipio?.Uf?.Sigla;
            var ufEmitente = emitente.Enderecos.PrincipalNacional?.Municipio?.Uf?.Sigla;

            // The comparison is ordinal string equality. If both codes are null they count as
            // equal and the sale is presential; if only one is null, the sale is non-presential.
            if (ufComprador != ufEmitente)
            {
                return new OperacaoNaoPresencialOutros();
            }

            return new OperacaoPresencial();
        }
    }
}
