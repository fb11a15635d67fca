/*
 * Turns a mobile order into fiscal outputs: a CFeDto for the electronic fiscal coupon, a
 * CupomFiscalEletronico movement built with that DTO, and a RegistroVenda movement. CriarCFeDto
 * fills the DTO with buyer, first address, item lines and payments; its item lines come from
 * ConverterItensParaCfeDtoDet, which puts restaurant add-ons right after their item and then
 * numbers every line. Both movement builders turn payments into ItemPagamento, wrap them in a
 * Recebimento and chain MovimentacaoFactory setters, returning Modelo cast to the wanted type.
 * CriarRegistroVenda also changes ModalidadeFrete, TotalFrete and item DespesaAcessoria on this
 * order before building.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        #region Criar CfeDto

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CFeDto CriarCFeDto()
        {
            // The explicit cast throws InvalidCastException when the historic person is another
            // type.
            var pessoaHistorico = (PessoaHistorico)ObterPessoaHistorico();
            var cfeDto = new CFeDto();
            cfeDto.Sat_r18 = CodigoDeAtivacao;
            // Takes six characters starting at index 31, so Chave needs at least 37 characters or
            // Substring throws. The int round trip means the result carries no leading zeros.
            cfeDto.Sat_nCFe = HelperObject.To<int>(Chave.Substring(31, 6)).ToString();
            // Joins the branch CPF, a fixed block of zeros and the configured signature text with
            // no separators.
            cfeDto.Sat_AssinaturaQRCODE = $"{HelperObject.To<Filial>(Filial).Cpf}000000000000000000000000000000000{ConfiguracaoModeloDocumentoFiscal.AssinaturaQRCodeOuVendaPedido}";
            cfeDto.Dest_CNPJ = pessoaHistorico.CpfCnpj;
            cfeDto.Dest_CPF = HelperObject.To<PessoaHistoricoBase>(pessoaHistorico)?.Complemento?.CPF;
            // Only an exact, case-sensitive match of this literal name is blanked; any other name
            // is copied as it is.
            cfeDto.Dest_xNome = (pessoaHistorico.Nome == "Cliente Consumidor") ? string.Empty : pessoaHistorico.Nome;
            // Each address field repeats the same null-conditional chain on the first address, so
            // a missing person base, address list or address gives null, not an exception.
            cfeDto.Dest_EnderDest_xLgr = HelperObject.To<PessoaHistoricoBase>(pessoaHistorico)?.Enderecos?.ObterPrimeiro()?.Logradouro;
            cfeDto.Dest_EnderDest_nro = HelperObject.To<PessoaHistoricoBase>(pessoaHistorico)?.Enderecos?.ObterPrimeiro()?.Numero;
            cfeDto.Dest_EnderDest_xBairro = HelperObject.To<PessoaHistoricoBase>(pessoaHistorico)?.Enderecos?.ObterPrimeiro()?.Bairro;
            cfeDto.Dest_EnderDest_cMun = HelperObject.To<PessoaHistoricoBase>(pessoaHistorico)?.Enderecos?.ObterPrimeiro()?.CodigoIBGE;
            cfeDto.Dest_EnderDest_xMun = HelperObject.To<PessoaHistoricoBase>(pessoaHistorico)?.Enderecos?.ObterPrimeiro()?.Cidade;
            cfeDto.Dest_EnderDest_UF = HelperObject.To<Estado>(HelperObject.To<PessoaHistoricoBase>(pessoaHistorico)?.Enderecos?.ObterPrimeiro()?.Estado)?.Sigla;
            cfeDto.Produtos = ConverterItensParaCfeDtoDet();
            cfeDto.Pagamentos = ConverterPedidosPagamentosParaCfeDtoPgto();
            // Puts the nature of operation and the observation together in the one
            // additional-information field.
            cfeDto.InfAdic = new InfAdicDto() { InfCpl = NaturezaOperacao.AddCrLf().Add(Observacao) };
            // The unit fields are set to empty strings, not left null.
            cfeDto.UnidadeFatorMultiplicador = string.Empty;
            cfeDto.UnidadeFisica = string.Empty;
            cfeDto.UnidadeFisicaMedida = string.Empty;
            cfeDto.UnidadeFisicaQuantidade = string.Empty;
            return cfeDto;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<DetDto> ConverterItensParaCfeDtoDet()
        {
            List<DetDto> cfeDtoDets = new List<DetDto>();

            // With no items the method returns an empty list.
            if (Itens != null)
                foreach (IPedidoItemMobile pedidoItemMobile in Itens)
                {
                    List<DetDto> produtos = new List<DetDto>() { pedidoItemMobile.CriarDetDto(this, 1) };
                    List<DetDto> adicionais = new List<DetDto>();
                    // Only restaurant items add extra lines, one for each add-on, built the same
                    // way as the item.
                    if (pedidoItemMobile is PedidoItemRestauranteMobile pedidoItemRestauranteMobile)
                        adicionais = pedidoItemRestauranteMobile.Adicionais.Select(e => e.CriarDetDto(this, 1)).ToList();
                    cfeDtoDets.AddRange(produtos);
                    cfeDtoDets.AddRange(adicionais);
                }
            // Numbering runs after flattening and overwrites any number set by CriarDetDto.
            // Example: item A with two add-ons, then item B, gives A=1, add-ons 2 and 3, B=4.
            for (int i = 0; i < cfeDtoDets.Count; i++)
            {
                cfeDtoDets[i].NumeroItem = i + 1;
            }

            return cfeDtoDets;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<PgtoDto> ConverterPedidosPagamentosParaCfeDtoPgto()
        {
            // SelectMany flattens, so one payment can give several PgtoDto entries.
            return Pagamentos.SelectMany(e => e.CriarPgtoDto()).ToListEmptyWhenNull();
        }

        #endregion

        #region Criar CupomFiscalEletronico

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Saidas.CupomFiscalEletronico CriarCupomFiscalEletronico(CFeDto cFeDto)
        {
            var pessoaHistorico = (PessoaHistorico)ObterPessoaHistorico();
            // The payment sequence is built once and used both for the Recebimento and for
            // SetarItensPagamentos, so both see the same entries.
            IEnumerable<ItemPagamento> pagamentos = ConverterPedidosPagamentosParaItensPagamentos();
            Recebimento recebimento = CriarRecebimento(pagamentos);
            IItem[] itens = this.ConverterItensParaItens(TipoMovimentacao.CupomFiscalEletronico);
            // A "-" sign turns the discount/surcharge value negative (5.00 becomes -5.00); any
            // other sign passes it unchanged. The total is clamped at zero, so -3 becomes 0. The
            // received CFeDto reaches the movement through DefinirParteB.
            return MovimentacaoFactory
                .Init()
                .SetMovimentacao<Saidas.CupomFiscalEletronico>(Chave, Serie, pessoaHistorico, new ModelosDocumentoFiscal.CupomFiscalEletronico(), this.ObterCotacao(), DataSaida, TipoMovimentacao.CupomFiscalEletronico, Filial, $"{Filial} {Descricao} {ObterVeiculo(Terminal)}")
                .SetModeloDocumentoFiscal(ConfiguracaoModeloDocumentoFiscal)
                .SetDesconto((DescontoAcrescimo == "-") ? ValorTotalDescontoAcrescimo.Value * -1 : ValorTotalDescontoAcrescimo)
                .SetFrete(ModalidadeFrete.Tipo, TotalFrete)
                .SetObservacao(Observacao)
                .AdicionarItens(itens)
                .AdicionarRecebimento(recebimento)
                .SetDispositivo(Terminal.Nome)
                .SetValorTotalMovimentacao(Math.Max(ValorTotal, decimal.Zero))
                .SetInformacaoInteresseFisco(ObterInformacaoInteresseFiscoPisCofins(itens))
                .SetTerminal(Terminal)
                .SetCtePorConsumidor(this.ObterCtePorConsumidor(ConfiguracaoModeloDocumentoFiscal))
                .AdicionarMovimentacoesReferenciadas(this.MovimentacoesReferenciadas?.ToArray())
                .DefinirParteB(cFeDto)
                .SetarItensPagamentos(pagamentos)
                .SetPlanoContabilCSMP(ConverterCSMPlanoContaEquivalenteCupomFiscalEletronico())
                .Modelo as Saidas.CupomFiscalEletronico;
        }

        #endregion

        #region Criar RegistroVenda

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RegistroVenda CriarRegistroVenda()
        {
            // When ReferenciaNota is set, these stay at their defaults, so the factory gets number
            // 0 and null items, receipt and payments.
            long numero = default;
            SequenciaMovimentacao sequenciaMovimentacao;
            IEnumerable<ItemPagamento> pagamentos = default;
            Recebimento recebimento = default;
            IItem[] itens = default;

            // With no freight modality, a zero freight total picks SemFrete and any other total
            // picks EmitenteTerceiros; the choice is stored on the order.
            if (ModalidadeFrete == null)
                ModalidadeFrete = ModalidadeFreteFactory.Init().Create(TotalFrete == 0 ? (int)ModalidadeDeFrete.SemFrete : (int)ModalidadeDeFrete.EmitenteTerceiros);

            // SemFrete forces the freight total to zero, even when a value was set before.
            if (ModalidadeFrete is SemFrete)
                TotalFrete = 0;

            if (ReferenciaNota == 0)
            {
                // The sequence is per terminal and per movement type.
                sequenciaMovimentacao = (SequenciaMovimentacao)ObterProximoSequencialPorTerminal(TipoSequenciaMovimentacao.RegistroVenda, Terminal.Id);
                // The number follows the last consolidated one for the series; a Max of 41 gives
                // 42.
                numero = ObterUltimaMovimentacaoConsolidada(Serie).Max + 1;
                pagamentos = ConverterPedidosPagamentosParaItensPagamentos();
                recebimento = CriarRecebimento(pagamentos);
                itens = ConverterItensParaItens(TipoMovimentacao.RegistroVenda);
            }
            else
            {
                sequenciaMovimentacao = ObterSequenciaMovimentacaoPorReferenciaNota();
            }

            // An invalid sequence from either branch stops the build with a plain Exception.
            if (!sequenciaMovimentacao.IsValid)
                throw new Exception("Sequência de movimentação para Registro de Venda não definida.");

            // Spreads TotalDespesa over the items marked Contabilizar that implement
            // IItemDocumentoAuxiliar. A null DespesaAcessoria is read as 0, and each item's share
            // is written back to that item.
            ItemHelper.Ratear(Itens.Where(a => a.Contabilizar).OfType<IItemDocumentoAuxiliar>(), a => a.DespesaAcessoria ?? 0, (item, valor) => item.DespesaAcessoria = valor, TotalDespesa);

            // The key and the person come from the sequence's branch, id and series plus the
            // computed number, with the other key parts at zero. Unlike the coupon, the whole
            // freight modality object is passed, and the delivery state comes from CidadeEntrega,
            // null when there is no city.
            return MovimentacaoFactory
                .Init()
                .SetMovimentacao<RegistroVenda>(MovimentacaoActivity.ObterChaveActivity(sequenciaMovimentacao.ObterIdFilial(), sequenciaMovimentacao.ObterId(), sequenciaMovimentacao.ObterSerie(), 0, numero, 0, 0), Serie, MovimentacaoActivity.ObterPessoaActivity(sequenciaMovimentacao.ObterIdFilial()), new RegistroVenda(), ObterCotacao(), DataSaida, TipoMovimentacao.RegistroVenda, Filial, $"{Descricao} {ObterVeiculo(Terminal)}")
                .SetModeloDocumentoFiscal(ConfiguracaoModeloDocumentoFiscal)
                .SetFrete(ModalidadeFrete, TotalFrete)
                .SetObservacao(Observacao)
                .AdicionarItens(itens)
                .AdicionarRecebimento(recebimento)
                .AdicionarEndereco(HelperObject.To<Estado>(CidadeEntrega?.ObterEstado()), EnderecoEntrega)
                .SetDispositivo(Terminal.Nome)
                .SetValorTotalMovimentacao(Math.Max(ValorTotal, decimal.Zero))
                .SetTerminal(Terminal)
                .AdicionarMovimentacoesReferenciadas(MovimentacoesReferenciadas?.ToArray())
                .SetarItensPagamentos(pagamentos).SetPlanoContabilCSMP(ConverterCSMPlanoContaEquivalenteCupomFiscalEletronico())
                .Modelo as RegistroVenda;
        }

        #endregion
    }
}
