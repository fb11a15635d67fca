/*
 * Defines output-side configuration settings. Each one is a small subclass of a generic setting
 * type from the Tipos namespace (boolean, text, combo box, selection or movement-sequence
 * selection) that fixes the label shown for the setting. Most classes pair a constructor that
 * takes a stored value with a parameterless one that supplies the default. A new configuration
 * therefore gets the default, while a loaded one keeps its saved value. Selection settings instead
 * carry a reference code with its description, and their parameterless form supplies a fixed
 * reference code.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    /// <summary>
    /// Configuração que pode solicitar o tipo sequência RPS
    /// Herda SelecaoSequenciaMovimentacao já que solicita tipos de sequências RPS
    /// </summary>
    public class SequenciaRpsNFSe : SelecaoSequenciaMovimentacao
    {
        /// <summary>
        /// Takes a chosen sequence reference and its description, and adds the fixed label for the
        /// RPS numbering sequence of the NFS-e.
        /// </summary>
        public SequenciaRpsNFSe(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para o RPS da nota fiscal de serviço eletrônica (NFS-e)")
        {
        }

        /// <summary>
        /// The default form passes a fixed reference code and description through the base's
        /// two-argument overload, so no label text is given here.
        /// </summary>
        public SequenciaRpsNFSe() : base("SEQRPSNFSE", "SEQ RPS NFS-E")
        {
        }
    }

    /// <summary>
    /// Controls whether the customer is asked for when a fiscal document is opened; it is enabled
    /// by default.
    /// </summary>
    public class SolicitarClienteAberturaDocumentoFiscal : Boleano
    {
        public SolicitarClienteAberturaDocumentoFiscal(bool valor) : base(valor, "Solicitar cliente ao abrir documento fiscal")
        {
        }

        public SolicitarClienteAberturaDocumentoFiscal() : base(true, "Solicitar cliente ao abrir documento fiscal")
        {
        }
    }

    /// <summary>
    /// Both cashback settings share the same label text, so only their type tells them apart: one
    /// is for NF-e and the other for the general fiscal document.
    /// </summary>
    public class SolicitarUtilizarCashbackAcimaValorEstipuladoNfe : Boleano
    {
        public SolicitarUtilizarCashbackAcimaValorEstipuladoNfe(bool valor) : base(valor, "Solicitar utilizar cashback se o crédito disponível for superior à")
        {
        }

        public SolicitarUtilizarCashbackAcimaValorEstipuladoNfe() : base(true, "Solicitar utilizar cashback se o crédito disponível for superior à")
        {
        }
    }

    public class SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal : Boleano
    {
        public SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal(bool valor) : base(valor, "Solicitar utilizar cashback se o crédito disponível for superior à")
        {
        }

        public SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal() : base(true, "Solicitar utilizar cashback se o crédito disponível for superior à")
        {
        }
    }


    /// <summary>
    /// Holds only the on/off flag and stores no amount itself. It defaults to true, so naming a
    /// customer is required unless it is turned off.
    /// </summary>
    public class SolicitarClienteAcimaValorEstipuladoDocumentoFiscal : Boleano
    {
        public SolicitarClienteAcimaValorEstipuladoDocumentoFiscal(bool valor) : base(valor, "Obrigar indicação de cliente no documento fiscal com valor superior à")
        {
        }

        public SolicitarClienteAcimaValorEstipuladoDocumentoFiscal() : base(true, "Obrigar indicação de cliente no documento fiscal com valor superior à")
        {
        }

    }    

    /// <summary>
    /// The table-service prompts for waiter, table number and person all default to false, so they
    /// stay off until enabled.
    /// </summary>
    public class SolicitarGarcomAoAbrirMesaConta : Boleano
    {
        public SolicitarGarcomAoAbrirMesaConta(bool valor) : base(valor, "Solicitar garçom ao abrir mesa/conta de cliente")
        {
        }

        public SolicitarGarcomAoAbrirMesaConta() : base(false, "Solicitar garçom ao abrir mesa/conta de cliente")
        {
        }
    }

    /// <summary>
    /// The print prompt at sale completion defaults to off; pass true to enable it for loaded
    /// configurations.
    /// </summary>
    public class SolicitarImpressao : Boleano
    {
        public SolicitarImpressao(bool valor) : base(valor, "Solicitar impressão ao finalizar venda (NFC-e, SAT e Registro de venda)")
        {
        }

        public SolicitarImpressao() : base(false, "Solicitar impressão ao finalizar venda (NFC-e, SAT e Registro de venda)")
        {
        }
    }

    public class SolicitarNumeroMesaAoAbrirConta : Boleano
    {
        public SolicitarNumeroMesaAoAbrirConta(bool valor) : base(valor, "Solicitar número da mesa ao abrir conta de cliente")
        {
        }

        public SolicitarNumeroMesaAoAbrirConta() : base(false, "Solicitar número da mesa ao abrir conta de cliente")
        {
        }
    }

    public class SolicitarPessoaAoAbrirMesaConta : Boleano
    {
        public SolicitarPessoaAoAbrirMesaConta(bool valor) : base(valor, "Solicitar pessoa ao abrir mesa/conta de cliente")
        {
        }

        public SolicitarPessoaAoAbrirMesaConta() : base(false, "Solicitar pessoa ao abrir mesa/conta de cliente")
        {
        }
    }

    /// <summary>
    /// Defaults to false, so replicating the last delivery order is opt-in.
    /// </summary>
    public class SolicitarReplicacaoUltimoDelivey : Boleano
    {
        public SolicitarReplicacaoUltimoDelivey(bool valor) : base(valor, "Solicitar replicação de último pedido no delivery")
        {
        }

        public SolicitarReplicacaoUltimoDelivey() : base(false, "Solicitar replicação de último pedido no delivery")
        {
        }
    }

    /// <summary>
    /// The seller prompt on opening a fiscal document defaults to on, the same as the customer
    /// prompt.
    /// </summary>
    public class SolicitarVendedorAberturaDocumentoFiscal : Boleano
    {
        public SolicitarVendedorAberturaDocumentoFiscal(bool valor) : base(valor, "Solicitar vendedor ao abrir documento fiscal")
        {
        }

        public SolicitarVendedorAberturaDocumentoFiscal() : base(true, "Solicitar vendedor ao abrir documento fiscal")
        {
        }
    }

    /// <summary>
    /// A text setting whose parameterless form starts with an empty string rather than null.
    /// </summary>
    public class ImagemPontoDeVenda : Texto
    {
        public ImagemPontoDeVenda(string valor) : base(valor, "Imagem do ponto de vendas")
        {
        }

        public ImagemPontoDeVenda() : base("", "Imagem do ponto de vendas")
        {
        }
    }

    /// <summary>
    /// Has only a parameterless constructor, so the combo value passed to the base is fixed here at
    /// 1 and cannot be chosen when the object is built.
    /// </summary>
    public class InformacaoCodigoBarras : ComboBox
    {
        public InformacaoCodigoBarras() : base(1, "Informação do Código de Barras")
        {
        }
    }

    /// <summary>
    /// Selects an e-mail template; the parameterless form supplies the fixed reference code for
    /// DAV.
    /// </summary>
    public class ModeloEmailDav: Selecao
    {
        public ModeloEmailDav(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para DAV")
        {
        }
        public ModeloEmailDav() : base("MODELOEMAILDAV", "MODELO E-MAIL DAV")
        {
        }
    }

    /// <summary>
    /// Printing the sale detail on the NFC-e is off by default.
    /// </summary>
    public class ImprimirDetalheDaVendaNfce : Boleano
    {
        public ImprimirDetalheDaVendaNfce(bool valor) : base(valor, "Imprimir detalhe da venda - NFC-e")
        {
        }

        public ImprimirDetalheDaVendaNfce() : base(false, "Imprimir detalhe da venda - NFC-e")
        {
        }
    }

    /// <summary>
    /// Follows the same two-constructor pattern as the DAV template, with its own reference code
    /// and label.
    /// </summary>
    public class ModeloEmailDavOs: Selecao
    {
        public ModeloEmailDavOs(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para DAV-OS")
        {
        }
        public ModeloEmailDavOs() : base("MODELOEMAILDAVOS", "MODELO E-MAIL DAV-OS")
        {
        }
    }

    /// <summary>
    /// The two-argument form carries a saved template reference, while the parameterless form
    /// supplies a fixed default code and description.
    /// </summary>
    public class ModeloEmailNotaFiscalEletronica: Selecao
    {
        public ModeloEmailNotaFiscalEletronica(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para NF-e/NFC-e")
        {
        }
        public ModeloEmailNotaFiscalEletronica() : base("MODELOEMAILDAVOS", "MODELO E-MAIL NF-e/NFC-e")
        {
        }
    }

    /// <summary>
    /// Like InformacaoCodigoBarras, it is built with a fixed combo value, here 2, and has no
    /// constructor to pass another.
    /// </summary>
    public class OrientacaoDanfeSaida : ComboBox
    {
        public OrientacaoDanfeSaida() : base(2, "Orientação DANFE - Saída")
        {
        }
    }

    /// <summary>
    /// Negative stock is disallowed by default; passing true permits it.
    /// </summary>
    public class PermitirEstoqueNegativo : Boleano
    {
        public PermitirEstoqueNegativo(bool valor) : base(valor, "Permitir estoque negativo")
        {
        }

        public PermitirEstoqueNegativo() : base(false, "Permitir estoque negativo")
        {
        }
    }
}
