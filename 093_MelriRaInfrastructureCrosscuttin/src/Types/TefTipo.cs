namespace MelriRa.Infrastructure.Crosscutting.Tef.Types
{
    /// <summary>
    /// The kinds the card payment flow works with. Where the host programs name a value otherwise
    /// than Tef does (Subtotal for SubTotal, FecharRelatorioGerencial for FechaGerencial, ...),
    /// the other name stands for the same value, so each handler answers what Tef asks.
    /// </summary>
    public static class TefTipo
    {
        /// <summary>
        /// Card payment manager. Atual keeps the manager in use.
        /// </summary>
        public enum GerenciadorPadrao
        {
            Nenhum,
            PayGo,
            Cappta,
            GetCard,
            Sitef,
            Elgin,
            Dial,
            ComnectGpTef,
            Destaxa,
            Auttar,
            Atual
        }

        /// <summary>
        /// Where receipts are printed: Cliente on the fiscal printer (ECF), Estabelecimento and
        /// SpoolWindows on a non-fiscal printer.
        /// </summary>
        public enum Impressao
        {
            Cliente,
            Estabelecimento,
            SpoolWindows
        }

        public enum InfoEcf
        {
            EstadoEcf,
            SubTotal,
            Subtotal = SubTotal,
            TotalAPagar,
            ValorMovimento = TotalAPagar,
            Loja
        }

        public enum InfoNaoFiscal
        {
            Subtotal,
            TotalAPagar,
            ValorMovimento = TotalAPagar
        }

        public enum OperacaoEcf
        {
            AbreGerencial,
            RelatorioGerencial = AbreGerencial,
            FechaGerencial,
            FecharRelatorioGerencial = FechaGerencial,
            FechaVinculado,
            FecharComprovanteCreditoDebito = FechaVinculado,
            PulaLinhas,
            AvancarLinhasRelatorioGerencial = PulaLinhas,
            CancelaCupom,
            CancelarDocumento = CancelaCupom,
            Cancelar = CancelaCupom,
            FechaCupom,
            ImprimePagamentos
        }

        public enum OperacaoNaoFiscal
        {
            AbreNaoFiscal,
            AbrirComprovante = AbreNaoFiscal,
            FechaNaoFiscal,
            FecharComprovante = FechaNaoFiscal,
            PulaLinhas,
            AvancarLinhasComprovanteComSinalNaoFiscal = PulaLinhas,
            Cortar,
            Cancelar
        }

        public enum OperacaoMensagem
        {
            Ok,
            ExibirMsg = Ok,
            Aviso = Ok,
            YesNo,
            PerguntarMsg = YesNo,
            ConfirmacaoOuCancelamento = YesNo,
            DestaqueVia,
            ExibirMsgCliente,
            ExibirMsgOperador,
            RemoverMsgCliente,
            RemoverMsgOperador
        }

        /// <summary>
        /// Answer to a question; Nao when no one answers.
        /// </summary>
        public enum ResultadoMensagem
        {
            Nao,
            Sim
        }

        public enum RelatorioEcf
        {
            Gerencial,
            Vinculado,
            CreditoDebito = Vinculado
        }

        public enum ReqEstado
        {
            AguardandoGeracaoDoArquivo,
            ArquivoEnviado,
            StatusRecebido
        }

        public enum RespEstado
        {
            AguardandoLeituraDoArquivo,
            ArquivoLido
        }

        public enum RespOperacao
        {
            Outras,
            Avista,
            Parcelado,
            PreDatado
        }

        public enum RespParceladoPor
        {
            Nenhum,
            Loja,
            Adm
        }
    }
}
