/*
 * User rights numbered 1 to 44 with 38 skipped, so 38 matches no member and a new right takes 45.
 * Only the Manter members carry a Description, and every one of them reads Adicionar.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Usuarios
{
    public enum TipoDireito
    {
        Visualizar = 1,
        Adicionar = 2,
        Atualizar = 3,
        Executar = 4,
        PermitirDocumentoDuplicado = 5,
        PermitirAtualizarPreco = 6,
        PermitirEstornar = 7,
        PermitirQuitar = 8,
        /// <summary>
        /// This group covers 9 to 17 plus 34 and 35; since every label is Adicionar, a description
        /// lookup returns the same text for all of them and cannot tell the documents apart.
        /// </summary>
        [Description("Adicionar")]
        ManterDav = 9,
        [Description("Adicionar")]
        ManterNfeSaida = 10,
        [Description("Adicionar")]
        ManterNfse = 11,
        [Description("Adicionar")]
        ManterDavOs = 12,
        [Description("Adicionar")]
        ManterNotaManual = 13,
        [Description("Adicionar")]
        ManterPreVenda = 14,
        [Description("Adicionar")]
        ManterCompra = 15,
        [Description("Adicionar")]
        ManterPedidoCompra = 16,
        [Description("Adicionar")]
        ManterNfeEntrada = 17,
        VisualizarPrecoCusto = 18,
        PermitirCancelarDocumentoFiscal = 19,
        PermitirDescontoAcrescimo = 20,
        PermitirVenderParaInadimplente = 21,
        PermitirAbrirGaveta = 22,
        PermitirVendaPrazo = 23,
        PermitirVendaCheque = 24,
        PermitirRecebimento = 25,
        PermitirTransferenciaMesaConta = 26,
        PermitirCancelarItemMesaConta = 27,
        PermitirRegistrarAfericao = 28,
        PermitirAlterarModoFuncionamentoPontoDeVenda = 29,
        PermitirUltrapassarLimiteCredito = 30,
        PermitirVenderEstoqueSaldoNegativo = 31,
        PermitirAlterarItemPreVenda = 32,
        PermitirVenderAcimaDoLimiteDeDesconto = 33,
        [Description("Adicionar")]
        ManterOrcamento = 34,
        [Description("Adicionar")]
        ManterDelivery = 35,
        /// <summary>
        /// Numbering resumes after the Manter pair at 34 and 35; 37 is followed directly by 39.
        /// </summary>
        VisualizarRelatorio = 36,
        Movimentacoes = 37,
        GerarArquivo = 39,
        GerarInventario = 40,
        VisualizarRelatorioBalanco = 41,
        AdicionarReceita = 42,
        AtualizarReceita = 43,
        GerarParcelaSubsidioFarmaciaPopular = 44,
    }
}
