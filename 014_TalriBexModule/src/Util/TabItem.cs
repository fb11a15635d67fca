/*
 * Supplies wizard tab captions and the abstract TabItem base for tab view models. TabItem fixes
 * the title and subtitle at construction and leaves visibility and validity to subclasses. It
 * implements IDataErrorInfo so bindings can ask for per-property errors, and by default it reports
 * none.
 */
using DevExpress.Mvvm;
using System.ComponentModel;
using System.Windows;

namespace TalriBex.Module.Util
{
    /// <summary>
    /// Title and subtitle text pairs, in the form the TabItem constructor takes.
    /// </summary>
    public class TipoTabItem
    {
        public const string TituloSistema = "Sistema";
        public const string SubTituloSistema = "Indique o sistema que deseja converter";

        public const string TituloBancoDeDados = "Banco de Dados";
        public const string SubTituloBancoDeDados = "Indique o banco de dados de origem";
        public const string SubTituloServidorBancoDados = "Informe o servidor e o nome do BD";

        public const string TituloArquivoXml = "XMLs DF-e";
        public const string SubTituloArquivoXml = "Indique o local dos arquivos xml";

        public const string TituloArquivoDbf = "Arquivos DBF";
        public const string SubTituloArquivoDbf = "Indique o local dos arquivos";

        public const string TituloRelacaoCliente = "Cliente";
        public const string SubTituloRelacaoCliente = "Relacione os campos do cliente";

        public const string TituloRelacaoFornecedor = "Fornecedor";
        public const string SubTituloRelacaoFornecedor = "Relacione os campos do Fornecedor";

        public const string TituloRelacaoTransportadora = "Transportadora";
        public const string SubTituloRelacaoTransportadora = "Relacione os campos da transportadora";

        /// <summary>
        /// Unlike its neighbours this is a static field, not a const, so it is read at run time and
        /// can be reassigned; the const titles are copied into calling code at compile time.
        /// </summary>
        public static string TituloRelacaoMarca = "Marca";
        public const string SubTituloRelacaoMarca = "Relacione os campos da Marca";

        public const string TituloRelacaoProdutoEServico = "Produto/Serviço";
        public const string SubTituloRelacaoProdutoEServico = "Relacione os campos de produto e serviço";

        public const string TituloRelacaoUnidadeDeMedida = "Unidade de medida";
        public const string SubTituloRelacaoUnidadeDeMedida = "Relacione os campos da unidade de medida";

        public const string TituloRelacaoTributacaoEstadual = "Tributação estadual";
        public const string SubTituloRelacaoTributacaoEstadual = "Relacione os campos da tributação estadual";

        public const string TituloRelacaoGrupo = "Grupo";
        public const string SubTituloRelacaoGrupo = "Relacione os campos do grupo";

        public const string TituloRelacaoEstoque = "Estoque";
        public const string SubTituloRelacaoEstoque = "Informe a quantidade dos produtos";

        public const string TituloRelacaoProdutoFornecedor = "Produto/Fornecedor";
        public const string SubTituloRelacaoProdutoFornecedor = "Relacione os códigos com o fornecedor";

        public const string TituloRelacaoPagamentoRecebimento = "Pagamento e recebimento";
        public const string SubTituloRelacaoPagamentoRecebimento = "Informe as parcelas quitadas";

        public const string TituloRelacaoCfop = "CFOP";
        public const string SubTituloRelacaoCfop = "Relacione a cfop de saída com a entrada";
    }

    public abstract class TabItem : BindableBase, IDataErrorInfo
    {
        /// <summary>
        /// Abstract, so each tab decides whether it shows; it is typed as a WPF Visibility so it
        /// can be bound directly.
        /// </summary>
        public abstract System.Windows.Visibility IsVisibility { get; }
        public string TituloTabItem { get; }
        public string SubTituloTabItem { get; }
        /// <summary>
        /// Each subclass computes its own validity; the base holds no state for it.
        /// </summary>
        public abstract bool IsValid { get; }

        protected TabItem(string tituloTabItem, string subTituloTabItem)
        {
            TituloTabItem = tituloTabItem;
            SubTituloTabItem = subTituloTabItem;
        }

        /// <summary>
        /// IDataErrorInfo indexer: WPF asks it for each bound property name when data-error
        /// validation is on, and a non-empty string marks that property invalid. The base always
        /// returns empty, so nothing is flagged unless a subclass overrides it.
        /// </summary>
        public virtual string this[string columnName]
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Object-level error text for IDataErrorInfo; it starts empty and only subclasses can set
        /// it.
        /// </summary>
        public virtual string Error { get; protected set; } = string.Empty;
    }
}
