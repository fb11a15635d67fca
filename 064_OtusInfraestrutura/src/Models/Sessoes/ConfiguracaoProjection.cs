/*
 * Flattens the domain configuration aggregate into a read-only snapshot of point-of-sale and
 * financial settings. Morfar, an extension method, reads each setting from the aggregate's Saida,
 * Financeiro and Geral sections and passes the values by position into the Configuracao
 * constructor. The constructor copies them into properties that only the class or its subclasses
 * can change. Any exception raised while reading the aggregate is replaced by one generic message
 * asking for a server restart, so callers see the same failure whichever setting could not be
 * read.
 */
using System;

namespace Otus.Infraestrutura.Models.Sessoes
{
    public class Configuracao
    {
        /// <summary>
        /// Parameters are positional and many share the type bool or decimal, so swapping two of
        /// them still compiles; the order here must match the argument order in Morfar exactly.
        /// </summary>
        public Configuracao(bool solicitarClienteAoAbrirDocumentoFiscal,
            bool solicitarVendedorAoAbrirDocumentoFiscal,
            string caminhoImagem,
            bool imprimirRecibo40Colunas,
            bool imprimirUmReciboPorDocumentoQuitado,
            bool permitirEstoqueNegativo,
            string tabelaPrecoPadraoReferencia,
            string mensagemPromocionalTextoLivreLinha1,
            string mensagemPromocionalTextoLivreLinha2,
            string observacaoPadrao,
            string observacaoPadraoNFSe,
            bool solicitarClienteAcimaValorEstipuladoDocumentoFiscal,
            decimal valorEstipuladoSolicitarClienteDocumentoFiscal,
            bool solicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal,
            decimal valorEstipuladoSolicitarCashbackDocumentoFiscal,
            bool solicitarUtilizarCashbackAcimaValorEstipuladoNfe,
            decimal valorEstipuladoSolicitarCashbackNfe,
            bool exigirAutorizacaoTerceiro)
        {
            SolicitarClienteAoAbrirDocumentoFiscal = solicitarClienteAoAbrirDocumentoFiscal;
            SolicitarVendedorAoAbrirDocumentoFiscal = solicitarVendedorAoAbrirDocumentoFiscal;
            CaminhoImagem = caminhoImagem;
            ImprimirRecibo40Colunas = imprimirRecibo40Colunas;
            ImprimirUmReciboPorDocumentoQuitado = imprimirUmReciboPorDocumentoQuitado;
            PermitirEstoqueNegativo = permitirEstoqueNegativo;
            TabelaPrecoPadraoReferencia = tabelaPrecoPadraoReferencia;
            MensagemPromocionalTextoLivreLinha1 = mensagemPromocionalTextoLivreLinha1;
            MensagemPromocionalTextoLivreLinha2 = mensagemPromocionalTextoLivreLinha2;
            ObservacaoPadrao = observacaoPadrao;
            ObservacaoPadraoNFSe = observacaoPadraoNFSe;
            SolicitarClienteAcimaValorEstipuladoDocumentoFiscal = solicitarClienteAcimaValorEstipuladoDocumentoFiscal;
            ValorEstipuladoSolicitarClienteDocumentoFiscal = valorEstipuladoSolicitarClienteDocumentoFiscal;
            SolicitarClienteAcimaValorEstipuladoDocumentoFiscal = solicitarClienteAcimaValorEstipuladoDocumentoFiscal;
            ValorEstipuladoSolicitarClienteDocumentoFiscal = valorEstipuladoSolicitarClienteDocumentoFiscal;
            SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal = solicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal;
            ValorEstipuladoSolicitarCashbackDocumentoFiscal = valorEstipuladoSolicitarCashbackDocumentoFiscal;
            SolicitarUtilizarCashbackAcimaValorEstipuladoNfe = solicitarUtilizarCashbackAcimaValorEstipuladoNfe;
            ValorEstipuladoSolicitarCashbackNfe = valorEstipuladoSolicitarCashbackNfe;
            ExigirAutorizacaoTerceiro = exigirAutorizacaoTerceiro;
        }

        /// <summary>
        /// Setters are protected: outside code reads these values but cannot change them after
        /// construction.
        /// </summary>
        public bool SolicitarClienteAoAbrirDocumentoFiscal { get; protected set; }
        public bool SolicitarVendedorAoAbrirDocumentoFiscal { get; protected set; }
        /// <summary>
        /// Filled from the aggregate's ImagemPontoDeVenda setting, not from a setting of the same
        /// name.
        /// </summary>
        public string CaminhoImagem { get; protected set; }
        public bool ImprimirRecibo40Colunas { get; protected set; }
        public bool ImprimirUmReciboPorDocumentoQuitado { get; protected set; }
        public bool PermitirEstoqueNegativo { get; protected set; }
        /// <summary>
        /// Holds the Referencia of the default price table rather than a Valor like the other
        /// settings.
        /// </summary>
        public string TabelaPrecoPadraoReferencia { get; protected set; }
        public string MensagemPromocionalTextoLivreLinha1 { get; protected set; }
        public string MensagemPromocionalTextoLivreLinha2 { get; protected set; }
        public string ObservacaoPadrao { get; protected set; }
        public string ObservacaoPadraoNFSe { get; protected set; }
        /// <summary>
        /// No constructor parameter feeds this property, so it stays null unless a subclass assigns
        /// it.
        /// </summary>
        public string ObservacaoPadraoDocumentoAuxiliar { get; protected set; }
        public bool SolicitarClienteAcimaValorEstipuladoDocumentoFiscal { get; protected set; }
        /// <summary>
        /// Each decimal threshold pairs with the boolean just above it; Morfar copies both exactly
        /// as the aggregate stores them.
        /// </summary>
        public decimal ValorEstipuladoSolicitarClienteDocumentoFiscal { get; protected set; }
        public bool SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal { get; protected set; }
        public decimal ValorEstipuladoSolicitarCashbackDocumentoFiscal { get; protected set; }
        public bool SolicitarUtilizarCashbackAcimaValorEstipuladoNfe { get; protected set; }
        public decimal ValorEstipuladoSolicitarCashbackNfe { get; protected set; }
        public bool ExigirAutorizacaoTerceiro { get; protected set; }
    }

    /// <summary>
    /// Holds the extension method that maps the domain aggregate to the local Configuracao; the
    /// aggregate type is written fully qualified because it has the same class name.
    /// </summary>
    public static class ConfiguracaoProjection
    {
        /// <summary>
        /// Reads every value through member chains such as configuracao.Saida.X.Valor; a null
        /// configuracao, section or setting throws inside the try and is turned into the generic
        /// exception below.
        /// </summary>
        public static Configuracao Morfar(this MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Configuracao configuracao)
        {
            try
            {
                return new Configuracao(configuracao.Saida.SolicitarClienteAberturaDocumentoFiscal.Valor,
                    configuracao.Saida.SolicitarVendedorAberturaDocumentoFiscal.Valor,
                    configuracao.Saida.ImagemPontoDeVenda.Valor,
                    configuracao.Financeiro.ImprimirRecibo40Colunas.Valor,
                    configuracao.Financeiro.ImprimirUmReciboPorDocumentoQuitado.Valor,
                    configuracao.Saida.PermitirEstoqueNegativo.Valor,
                    configuracao.Saida.TabelaPrecoPadrao.Referencia,
                    configuracao.Saida.MensagemPromocionalTextoLivreLinha1.Valor,
                    configuracao.Saida.MensagemPromocionalTextoLivreLinha2.Valor,
                    configuracao.Saida.ObservacaoPadrao.Valor,
                    configuracao.Saida.ObservacaoPadraoNFSe.Valor,
                    configuracao.Saida.SolicitarClienteAcimaValorEstipuladoDocumentoFiscal.Valor,
                    configuracao.Saida.ValorEstipuladoSolicitarClienteDocumentoFiscal.Valor,
                    configuracao.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal.Valor,
                    configuracao.Saida.ValorEstipuladoSolicitarCashbackDocumentoFiscal.Valor,
                    configuracao.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe.Valor,
                    configuracao.Saida.ValorEstipuladoSolicitarCashbackNfe.Valor,
                    configuracao.Geral.ExigirAutorizacaoTerceiro.Valor);
            }
            catch (Exception)
            {
                // The original exception is not attached as an inner exception, so its type and
                // stack trace are lost; only this message reaches the caller.
                throw new Exception("Falha ao obter configurações atualizadas. Reinicie o servidor para sincronizar as configurações e tente novamente.");
            }
        }
    }
}
