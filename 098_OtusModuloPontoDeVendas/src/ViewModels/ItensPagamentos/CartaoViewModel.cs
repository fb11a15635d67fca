/*
 * Drives a card payment through TEF. SomarValor takes the ECF species index, the sale subtotal and
 * the list total from the totalization panel, may build fuel-card data, and starts the transaction
 * with TefService.Crt. It adds nothing to the item's own amount. The amount is counted only when
 * AdicionarCartaoResposta receives a transaction result, which also keeps that result in Cartoes.
 * Each With-method sets one dependency and returns a fresh instance built from all four, so the
 * returned object carries every dependency set so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class CartaoViewModel : ItemPagamentoViewModel, ICartao
    {
        #region Static

        public static string DescricaoEcf => "Cartao";
        public static CartaoViewModel Criar()
        {
            return new CartaoViewModel();
        }

        #endregion

        #region EstruturaMVVM
        public IList<InformacaoTransacaoTef> Cartoes { get; protected set; } = new List<InformacaoTransacaoTef>();

        public CartaoViewModel() { }
        /// <summary>
        /// Called only by Build, to copy the four dependencies into a new instance.
        /// </summary>
        private CartaoViewModel(Seletor<IPainel> seletor, ITefService tefService, PainelTotalizacaoEmissorBase painelTotalizacao, IEmissorService emissorService)
        {
            Seletor = seletor;
            TefService = tefService;
            PainelTotalizacao = painelTotalizacao;
            EmissorService = emissorService;
        }

        public CartaoViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            return Build();
        }

        public CartaoViewModel ComTefService(ITefService tefService)
        {
            TefService = tefService;
            return Build();
        }

        public CartaoViewModel ComEmissorService(IEmissorService emissorService)
        {
            EmissorService = emissorService;
            return Build();
        }

        public CartaoViewModel ComPainelTotalizacao(PainelTotalizacaoEmissorBase painelTotalizacao)
        {
            PainelTotalizacao = painelTotalizacao;
            return Build();
        }

        private CartaoViewModel Build()
        {
            return new CartaoViewModel(Seletor, TefService, PainelTotalizacao, EmissorService);
        }

        #endregion
        
        public override void SomarValor(decimal valor)
        {
            var indiceEspecieEcf = 0;

            EmissorService.ToDo<IEcfService>(ecf => indiceEspecieEcf = ecf.Especies.Where(especie => especie.PermiteVinculado).ToArray().FindIndex(x => x.Descricao.Equals(DescricaoEcf)));

            decimal subTotalvendaComAcrescimoDesconto = PainelTotalizacao.Subtotal;
            // Sum of Valor over the totalization list items, passed to Crt as the amount still to
            // pay.
            decimal valorRestaraPagar = PainelTotalizacao.Lista.Itens.Sum(x => x.Valor);
            IEnumerable<ItemDocumentoFiscal> produtosDerivadosPetroleo = null;
            // The fuel-card path needs all of these: a fuel station, a pre-document, every active
            // item being fuel or a derivative, a dial-up TEF configuration and a Yes from the
            // operator.
            if (DadosSistema.IsPostoCombustivel)
            {
                var preDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal;
                if (preDocumentoFiscal.IsNotNull())
                {
                    // This Any check guards the All below, which would be true for an empty
                    // sequence.
                    var itensPetroleoAtivos = preDocumentoFiscal.Itens.Where(x => x.Ativo).Any(IsCombustivelOuDerivadoPetroleo);
                    if (itensPetroleoAtivos)
                    {
                        if (preDocumentoFiscal.Itens.Where(x => x.Ativo).All(IsCombustivelOuDerivadoPetroleo) && TefService.ConfiguracaoTef.Tipo == TipoTef.TefDiscado)
                        {
                            if (DialogoFactory.MostrarDialogoSimNao("O pagamento será em CARTÃO COMBUSTÍVEL?") == MessageBoxResult.Yes)
                            {
                                produtosDerivadosPetroleo = preDocumentoFiscal.Itens.Where(x => x.Ativo && IsCombustivelOuDerivadoPetroleo(x));
                            }
                        }
                    }
                }
            }

            // Each selected item becomes one TefCombustivel with its fuel-card code, quantity and
            // total. Otherwise Crt is called without fuel data.
            if (produtosDerivadosPetroleo?.Any() == true)
            {
                var tefCombustiveis = produtosDerivadosPetroleo.Select(x => TefCombustivel.Criar().ComCodigoCombustivel(x.CodigoCartaoCombustivel).ComQuantidadeCombustivel(x.Quantidade).ComValorCombustivel(x.Total).Build()).AsEnumerable();
                TefService.Crt(valor, subTotalvendaComAcrescimoDesconto, valorRestaraPagar, PainelTotalizacao.PossuiAcrescimoDesconto, indiceEspecieEcf, tefCombustiveis: tefCombustiveis);
            }
            else
            {
                TefService.Crt(valor, subTotalvendaComAcrescimoDesconto, valorRestaraPagar, PainelTotalizacao.PossuiAcrescimoDesconto, indiceEspecieEcf);
            }
        }

        /// <summary>
        /// An item counts as fuel when it is a fuel document item or its product history type is
        /// Combustivel or Derivado. Missing product data along the chain gives false.
        /// </summary>
        private static bool IsCombustivelOuDerivadoPetroleo(ItemDocumentoFiscal item)
        {
            if (item.Is<ItemDocumentoFiscalCombustivel>()) { return true; }
            if (item.ProdutoServicoLocal?.ProdutoServicoHistorico?.Tipo == TipoProdutoServico.Combustivel) { return true; }
            if (item.ProdutoServicoLocal?.ProdutoServicoHistorico?.Tipo == TipoProdutoServico.Derivado) { return true; }
            return false;
        }

        protected Seletor<IPainel> Seletor { get; set; }
        public ITefService TefService { get; protected set; }
        public IEmissorService EmissorService { get; protected set; }
        public PainelTotalizacaoEmissorBase PainelTotalizacao { get; protected set; }
        public override string Especie => $"[ T ] {Descricao}";
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(2);
        public override int EspeciePagamentoPosicionar => 2;

        /// <summary>
        /// Counts the transaction's ValorTotal through the base class and keeps the transaction in
        /// Cartoes.
        /// </summary>
        public void AdicionarCartaoResposta(InformacaoTransacaoTef informacaoTransacaoTef)
        {
            base.SomarValor(informacaoTransacaoTef.ValorTotal);
            Cartoes.Add(informacaoTransacaoTef);
        }
    }
}
