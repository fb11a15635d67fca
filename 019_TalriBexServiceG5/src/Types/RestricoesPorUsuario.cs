/*
 * Permission values for a user. The first 27 members are zero plus 26 single bits (powers of two
 * from 1 to 33554432), so several can be combined with bitwise OR into one int. The type carries
 * no Flags attribute, and each Description holds a key-like text that often differs from the
 * member name.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum RestricoesPorUsuario
    {
        /// <summary>
        /// Nenhuma is 0, so a combination with no bits set equals Nenhuma, and (x &amp; Nenhuma) ==
        /// Nenhuma holds for every x.
        /// </summary>
        [Description("Nenhuma")]
        Nenhuma = 0,
        [Description("Visualizar")]
        Visualizar = 1,
        /// <summary>
        /// The Description here reads "Adicionar", the same text as the separate member Adicionar
        /// (33554435) further down, so a lookup by Description and a lookup by name lead to
        /// different values.
        /// </summary>
        [Description("Adicionar")]
        Incluir = 2,
        [Description("Atualizar")]
        Alterar = 4,
        [Description("PermitirAbrirDocumentoFiscal")]
        AbrirDocumentoFiscal = 8,
        [Description("PermitirCancelarDocumentoFiscal")]
        CancelarDocumentoFiscal = 16,
        [Description("PermitirCancelarItemDocumentoFiscal")]
        CancelarItemDocumentoFiscal = 32,
        [Description("PermitirDescontoAcrescimo")]
        DescontoAcrescimoDocumentoFiscal = 64,
        [Description("PermitirAbrirGaveta")]
        AbrirGaveta = 128,
        [Description("PermitirMenuAdministrativo")]
        MenuAdministrativo = 256,
        [Description("PermitirVendaPrazo")]
        Prazo = 512,
        [Description("PermitirVendaCheque")]
        Cheque = 1024,
        [Description("PermitirManutençãoPermissões")]
        ManutencaoPermissoes = 2048,
        [Description("PermitirRecebimento")]
        ReceberParcela = 4096,
        [Description("PermitirDesconto")]
        DescontoMovimentacao = 8192,
        [Description("PermitirAlterObjetoDavOs")]
        AlterarObjetosDoDavOs = 16384,
        [Description("PermitirCancelarItemMesaConta")]
        CancelarItemRestaurante = 32768,
        [Description("PermitirTransferenciaMesaConta")]
        TransferirItemRestaurante = 65536,
        [Description("PermitirRegistrarAfericao")]
        RegistrarAfericao = 131072,
        [Description("PermitirVenderParaInadimplente")]
        VenderParaInadimplente = 262144,
        [Description("PermitirDocumentoDuplicado")]
        CadastrarComMesmoNumeroDeDocumento = 524288,
        [Description("PermitirAtualizarPreco")]
        AlteracaoDePrecos = 1048576,
        [Description("PermitirAlterarModoFuncionamentoPontoDeVenda")]
        AlterarDocumentoFiscal = 2097152,
        [Description("VisualizarPrecoCusto")]
        VisualizarPrecoDeCusto = 4194304,
        [Description("PermiteAlteraPrecoVenda")]
        AlterarPrecoDeVenda = 8388608,
        [Description("PermitirVenderEstoqueSaldoNegativo")]
        VenderComQuantidadeSaldoNegativaPoremComQuantidadeEmEstoque = 16777216,
        [Description("PermiteLançarProdutoComQuantidadeIndisponívelNoEstoqueNoDavDavOs")]
        PermitirLancarProdutoComQuantidadeIndisponivelNoEstoqueNoDavEDavOs = 33554432,
        /// <summary>
        /// From here on values run consecutively from 33554433 instead of doubling, so each is
        /// 33554432 plus a small number whose bits coincide with earlier members. For example,
        /// Adicionar = 33554435 = 33554432 | 2 | 1, the same int as
        /// PermitirLancarProdutoComQuantidadeIndisponivelNoEstoqueNoDavEDavOs combined with Incluir
        /// and Visualizar. None of these members has a Description.
        /// </summary>
        AcessarCodigoBarra = 33554433,
        AcessarListaContasMesasOutrosOperadores = 33554434,
        Adicionar = 33554435,
        AplicarAcrescimo = 33554436,
        AplicarAcrescimoRestricotaForaTurno = 33554437,
        AplicarDesconto = 33554438,
        AplicarDescontoRestricotaForaTurno = 33554439,
        AutorizarLiberarManutencao = 33554440,
        CancelarItem = 33554441,
        CancelarMovimentacao = 33554442,
        CoBloqueiaAlteracoesQuandoOProdutoEstaEmPromocaoVigente = 33554443,
        Criar = 33554444,
        DarPermissao = 33554445,
        DevolverItem = 33554446,
        Excluir = 33554447,
        LimitarApenasParaOsSetoresDestePerfil = 33554448,
        Manutencao = 33554449,
        NaocontabilizaNasEstatisticas = 33554450,
        NecessarioSupervisorParaFinalizarMovimentacao = 33554451,
        TransferirMesas = 33554452,
        TransferirProdutoPara = 33554453
    }
}
