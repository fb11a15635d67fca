/*
 * A fuel sale line built from a pump abastecimento. It takes its quantity from the dispensed
 * liters and its stock from the product's sale stock for that volume. Its unit price comes from
 * the abastecimento or the product, depending on the price table. It can also produce a
 * promotional message carrying the pump readings.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Enum.Movimentacao.Caixa;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.UI.ViewModels;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ItemDocumentoFiscalCombustivel : ItemDocumentoFiscalProduto
    {
        public ItemDocumentoFiscalCombustivel(ProdutoServicoLocal produtoServicoLocal, IAbastecimento abastecimento, bool registroAbastecimentoManual, TabelaPrecoLocal tabelaPreco) : base(produtoServicoLocal)
        {
            Abastecimento = abastecimento;
            RegistroAbastecimentoManual = registroAbastecimentoManual;

            // Treats the product as a ProdutoLocal and asks for sale stock sized to the dispensed
            // liters.
            Estoque = produtoServicoLocal.To<ProdutoLocal>().ObterEstoqueVenda(abastecimento.Litros);
            // With no price table (IsNenhuma) the pump's own unit price is used. Otherwise the
            // product's registered price applies.
            PrecoUnitario = tabelaPreco.IsNenhuma ? abastecimento.PrecoUnitario : produtoServicoLocal.Preco;

            // Quantity always equals the dispensed liters. For example, 25.5 liters gives
            // Quantidade 25.5.
            Quantidade = abastecimento.Litros;
        }

        public IAbastecimento Abastecimento { get; protected set; }

        /// <summary>
        /// Carries the manual-registration flag passed in at construction; it is not derived from
        /// the abastecimento.
        /// </summary>
        public bool RegistroAbastecimentoManual { get; protected set; }

        public IMensagemPromocional ObterMensagemPromocionalComCupomAutomatico()
        {
            // Copies the nozzle number, initial and final meter readings and liters from
            // Abastecimento into the message builder and marks it as an automatic cupom.
            return ReferenciaSistemaAbastecimentoMensagemPromocional.Criar().ComNumeroBico(Abastecimento.NumeroDoBicoNoSoftware).ComEncerranteInicial(Abastecimento.EncerranteInicial).ComEncerranteFinal(Abastecimento.EncerranteFinal).ComLitros(Abastecimento.Litros).ComCupomAutomatico().Build();
        }
    }
}
