/*
 * Managerial report kinds, each with a short description. Values are set explicitly and run from 0
 * to 30 without gaps. IEcfService.RetornarContadorEspecificoRelatorioGerencial takes one of these
 * members and returns that report's counter. Every description is at most 16 characters and
 * written without accents, unlike the descriptions in the Aggregates enums.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.PontoDeVendas.Enums
{
    public enum RelatoriosGerenciais
    {
        [DescricaoAttribute("Ident. paf-ecf")]
        IdentificacaoPafEcf = 0,

        [DescricaoAttribute("Cartao")]
        Cartao = 1,

        [DescricaoAttribute("Contra vale")]
        ContraVale = 2,

        [DescricaoAttribute("Parcelamento")]
        Parcelamento = 3,

        [DescricaoAttribute("Param. paf-ecf")]
        ParametrosPafEcf = 4,

        [DescricaoAttribute("Turnos")]
        Turnos = 5,

        [DescricaoAttribute("Recebimentos")]
        Recebimentos = 6,

        [DescricaoAttribute("Danfe nfc-e")]
        DanfeNfce = 7,

        [DescricaoAttribute("Seriais vendidos")]
        SeriaisVendidos = 8,

        [DescricaoAttribute("Farm. popular")]
        FarmaciaPopular = 9,

        [DescricaoAttribute("Afericao de bico")]
        AfericaoBico = 10,

        [DescricaoAttribute("Perda comunic.")]
        PerdaComunicacao = 11,

        [DescricaoAttribute("Retorno comunic.")]
        RetonoComunicacao = 12,

        [DescricaoAttribute("Sem comunicacao")]
        SemComunicacao = 13,

        [DescricaoAttribute("Abast. pendente")]
        AbastecimentoPendente = 14,

        [DescricaoAttribute("Contr. encerra.")]
        ControleEncerrante = 15,

        [DescricaoAttribute("Perda combust.")]
        PerdaCombustivel = 16,

        [DescricaoAttribute("Est. fis. comb.")]
        EstoqueFisicoCombustivel = 17,

        [DescricaoAttribute("Descon. encer.")]
        DescontinuacaoEncerrante = 18,

        [DescricaoAttribute("Canc. abast.")]
        CancelamentoAbastecimento = 19,

        /// <summary>
        /// Values 20 to 25 cover client-account and table reports. Conference and transfer each
        /// have one kind for accounts and one for tables, followed by account and open-table
        /// listings.
        /// </summary>
        [DescricaoAttribute("Confer conta cli")]
        ConferenciaContaCliente = 20,

        [DescricaoAttribute("Confer mesa")]
        ConferenciaMesa = 21,

        [DescricaoAttribute("Transf conta cli")]
        TransferenciaContaCliente = 22,

        [DescricaoAttribute("Transf mesa")]
        TransferenciaMesa = 23,

        [DescricaoAttribute("Conta de cliente")]
        ContaCliente = 24,

        [DescricaoAttribute("Mesas abertas")]
        MesasAbertas = 25,

        [DescricaoAttribute("Dav-pedido")]
        DavPedido = 26,

        [DescricaoAttribute("Dav-os")]
        DavOs = 27,

        [DescricaoAttribute("Dav-orcamento")]
        DavOrcamento = 28,

        [DescricaoAttribute("Ticket de troca")]
        TicketTroca = 29,

        /// <summary>
        /// Each value is set explicitly, so adding members elsewhere never renumbers the existing
        /// ones.
        /// </summary>
        [DescricaoAttribute("Cart. Digital")]
        CarteiraDigital = 30
    }
}
