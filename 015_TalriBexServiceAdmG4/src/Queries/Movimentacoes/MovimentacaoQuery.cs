/*
 * Builds raw SQL strings for reading movement records (purchases, sales, service calls, orders and
 * their line tables) from the Firebird database in id ranges. Header queries filter on id, or on
 * sequencia for NFC-e, with inclusive bounds. Line-table queries filter on idmovimentacao, or on
 * sequencia, with the same bounds, so one range pulls matching headers and lines. The public
 * methods with a semReferencia flag send it to a private base query plus one of two suffixes.
 * MaxId queries give the upper bound a caller can use for these ranges.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Queries.Movimentacoes
{
    public class MovimentacaoQuery
    {
        #region Objeto

        public static SqlSelect<Objeto> Objetos => new SqlSelect<Objeto>($"");

        #endregion

        #region SequenciaMovimentacao

        /// <summary>
        /// SequenciaMovimentacaoService runs this with QueryManyAsync.
        /// </summary>
        public static string SequenciaMovimentacao => "select * from modnotas";

        #endregion

        #region CampoPersonalizado
        /// <summary>
        /// Reads the Firebird system table RDB$RELATION_FIELDS for columns of the Objeto table
        /// whose names contain DICAMPO. ToUpper turns the class name into OBJETO because Firebird
        /// stores unquoted table names in upper case. CONTAINING is Firebird's case-insensitive
        /// substring match. The alias NomeCampo lines up with the property that
        /// ObjetoInformacaoCamposPersonalizados reads.
        /// </summary>
        public static string ObjetoFieldsCamposPersonalizados => $"SELECT RDB$FIELD_NAME as NomeCampo FROM RDB$RELATION_FIELDS WHERE RDB$FIELD_NAME containing('DICAMPO') and RDB$RELATION_NAME = '{nameof(Objeto).ToUpper()}'";

        /// <summary>
        /// Joins the field names with commas after CODIGO and inserts them unquoted. For example,
        /// fields DICAMPO1 and DICAMPO2 give "select CODIGO, DICAMPO1,DICAMPO2 from Objeto". It
        /// needs at least one field, because an empty list leaves the comma after CODIGO with
        /// nothing following it.
        /// </summary>
        public static string ObjetoInformacaoCamposPersonalizados(IEnumerable<NomePersonalizado> fields)
            =>  $"select CODIGO, {string.Join(",", fields.Select(f => f.NomeCampo))} from {nameof(Objeto)}";

        #endregion

        #region MaxIdMovimentacoes

        /// <summary>
        /// In these queries, coalesce turns the null that max returns on an empty table into 0, so
        /// the caller always reads a number.
        /// </summary>
        public static string MaxIdVenda => "select coalesce(max(id), 0) from vendas";
        public static string MaxIdPedCompra => "select coalesce(max(id), 0) from pedcompra";
        public static string MaxIdPedVenda => "select coalesce(max(id), 0) from pedvenda";
        public static string MaxIdChamado => "select coalesce(max(id), 0) from chamado";
        public static string MaxIdCompra => "select coalesce(max(id), 0) from compras";
        public static string MaxIdVendasEcf => "select coalesce(max(id), 0) from vendas_ecf"; 
        /// <summary>
        /// This uses sequencia instead of id, to match the NFC-e queries below, which filter on
        /// sequencia.
        /// </summary>
        public static string MaxIdVendasNfce => "select coalesce(max(sequencia), 0) from vendas_nfce";

        #endregion

        #region Compra

        /// <summary>
        /// When semReferencia is false, only purchases with a non-empty pedido are selected. When
        /// it is true, only those where pedido is null or ''. The two cases cover each row in the
        /// range exactly once.
        /// </summary>
        public static string Compra(int idInicial, int idFinal, bool semReferencia)
        {
            if (!semReferencia)
                return CompraComReferencia(idInicial, idFinal);

            return CompraSemReferencia(idInicial, idFinal);
        }

        /// <summary>
        /// Both bounds are inclusive and go in as integers. For example, (1, 100) gives "where id
        /// &gt;= 1 and id &lt;= 100".
        /// </summary>
        private static string Compra(int idInicial, int idFinal)
            => $"select * from compras where id >= {idInicial} and id <= {idFinal}";

        /// <summary>
        /// The parentheses matter because this is added after "and". Without them the "or" would
        /// bind looser and return rows outside the id range.
        /// </summary>
        private static string CompraSemReferencia(int idInicial, int idFinal)
            => Compra(idInicial,idFinal) + " and (pedido is null or pedido = '')";

        private static string CompraComReferencia(int idInicial, int idFinal)
           => Compra(idInicial, idFinal) + " and (pedido is not null and pedido != '')";

        #endregion

        #region ItemCompra

        /// <summary>
        /// Filters items on idmovimentacao using the same bounds as the purchase headers, so one
        /// range fetches headers and their items together.
        /// </summary>
        public static string IteCompra(int idInicial, int idFinal)
            => $"select * from itecompras where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region Chamado

        /// <summary>
        /// The service-call header uses id. The parts and services queries below filter on
        /// idmovimentacao with the same bounds.
        /// </summary>
        public static string Chamado(int idInicial, int idFinal)
            => $"select * from chamado where id >= {idInicial} and id <= {idFinal}";
        
        #endregion

        #region ProdutoChamado

        public static string ProdutoChamado(int idInicial, int idFinal)
            => $"select * from pecascha where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region ServicoChamado

        public static string ServicoChamado(int idInicial, int idFinal)
            => $"select * from servicha where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region PedidoVenda

        public static string PedidoVenda(int idInicial, int idFinal)
            => $"select * from pedvenda where id >= {idInicial} and id <= {idFinal}";

        #endregion

        #region ProdutoPedidoVenda

        public static string ProdutoPedidoVenda(int idInicial, int idFinal)
            => $"select * from propedvenda where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region PedidoCompra

        public static string PedidoCompra(int idInicial, int idFinal)
            => $"select * from pedcompra where id >= {idInicial} and id <= {idFinal}";

        #endregion

        #region ProdutoPedidoCompra

        public static string ProdutoPedidoCompra(int idInicial, int idFinal)
            => $"select * from propedcompra where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region PessoaAutorizadasXmlNfe

        /// <summary>
        /// Reads the people authorised on each movement's NF-e XML, keyed by idmovimentacao like
        /// the other line tables.
        /// </summary>
        public static string PessoaAutorizadasXmlNfe(int idInicial, int idFinal)
            => $"select * from pessoas_autorizadas_xml_nfe where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region Venda

        /// <summary>
        /// The modelos list is placed inside quotes joined by "','". For example, ["55","65"] gives
        /// "modelo in('55','65')", while an empty list gives "in('')". The flag then picks the
        /// reference filter.
        /// </summary>
        public static string Venda(int idInicial, int idFinal, bool semReferencia, IEnumerable<string> modelos)
        {
            if (!semReferencia)
                return VendaComReferencia(idInicial, idFinal, modelos);

            return VendaSemReferencia(idInicial, idFinal, modelos);
        }

        private static string Venda(int idInicial, int idFinal, IEnumerable<string> modelos)
            => $"select * from vendas where id >= {idInicial} and id <= {idFinal} and modelo in('{string.Join("','", modelos)}')";

        /// <summary>
        /// Rows with nfe_flde equal to '6' or null are left out, since "!=" on null is not true in
        /// SQL. These rows also fail the other filter when both reference columns are null, so that
        /// flag pair does not cover every sale.
        /// </summary>
        private static string VendaSemReferencia(int idInicial, int idFinal, IEnumerable<string> modelos)
            => Venda(idInicial, idFinal, modelos) + " and importacoes is null and chave_nfe_ref is null and nfe_flde != '6'";

        /// <summary>
        /// A sale counts as referenced when either column is set. The parentheses keep the "or"
        /// inside the id and modelo range.
        /// </summary>
        private static string VendaComReferencia(int idInicial, int idFinal, IEnumerable<string> modelos)
            => Venda(idInicial, idFinal, modelos) + " and (importacoes is not null or chave_nfe_ref is not null)";

        #endregion

        #region VendaNfe

        public static string VendaNfe(int idInicial, int idFinal)
            => $"select * from vendas_nfe where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region IteVenda

        public static string IteVenda(int idInicial, int idFinal)
            => $"select * from itevendas where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region IteServico

        public static string IteServico(int idInicial, int idFinal)
            => $"select * from iteservico where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region Ecf

        /// <summary>
        /// Takes no range and reads the whole ecf table.
        /// </summary>
        public static string Ecf()
            => "select * from ecf";

        #endregion

        #region VendaEcf

        /// <summary>
        /// Unlike Compra and VendaNfce, the split tests only whether importacoes is null, so an
        /// empty string counts as referenced here.
        /// </summary>
        public static string VendaEcf(int idInicial, int idFinal, bool semReferencia)
        {
            if (!semReferencia)
                return VendaEcfComReferencia(idInicial, idFinal);

            return VendaEcfSemReferencia(idInicial, idFinal);
        }

        private static string VendaEcf(int idInicial, int idFinal)
            => $"select * from vendas_ecf where id >= {idInicial} and id <= {idFinal}";

        private static string VendaEcfSemReferencia(int idInicial, int idFinal)
            => VendaEcf(idInicial, idFinal) + " and importacoes is null";

        private static string VendaEcfComReferencia(int idInicial, int idFinal)
            => VendaEcf(idInicial, idFinal) + " and importacoes is not null";

        #endregion

        #region IteVendaEcf

        public static string IteVendaEcf(int idInicial, int idFinal)
            => $"select * from itevendas_ecf where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region IteServicoEcf

        public static string IteServicoEcf(int idInicial, int idFinal)
            => $"select * from iteservico_ecf where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        #endregion

        #region FormaPagamento

        /// <summary>
        /// Payment forms are filtered on idmovimentacao, the same way as the sale items.
        /// </summary>
        public static string FormaPagamento(int idInicial, int idFinal)
            => $"select * from vendas_formaspag where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";
        #endregion

        #region VendaNfce

        /// <summary>
        /// This works like Compra, but the range applies to sequencia, and the split is on
        /// importados being null or empty.
        /// </summary>
        public static string VendaNfce(int idInicial, int idFinal, bool semReferencia)
        {
            if (!semReferencia)
                return VendaNfceComReferencia(idInicial, idFinal);

            return VendaNfceSemReferencia(idInicial, idFinal);
        }

        private static string VendaNfce(int idInicial, int idFinal)
            => $"select * from vendas_nfce where sequencia >= {idInicial} and sequencia <= {idFinal}";

        /// <summary>
        /// The parentheses keep the "or" from escaping the sequencia range.
        /// </summary>
        private static string VendaNfceSemReferencia(int idInicial, int idFinal)
            => VendaNfce(idInicial, idFinal) + " and (importados is null or importados = '')";

        /// <summary>
        /// Unlike the other reference helpers this one is public, so a caller can reach it without
        /// going through the flag.
        /// </summary>
        public static string VendaNfceComReferencia(int idInicial, int idFinal)
            => VendaNfce(idInicial, idFinal) + " and importados is not null and importados != ''";
        #endregion

        #region IteVendaNfce

        /// <summary>
        /// Items are keyed by sequencia rather than idmovimentacao, matching the NFC-e header
        /// range.
        /// </summary>
        public static string IteVendaNfce(int idInicial, int idFinal)
            => $"select * from itevendas_nfce where sequencia >= {idInicial} and sequencia <= {idFinal}";

        #endregion

        #region FormaPagamentoNfce

        /// <summary>
        /// This also uses sequencia, so NFC-e payments line up with the header range and with
        /// MaxIdVendasNfce.
        /// </summary>
        public static string FormaPagamentoNfce(int idInicial, int idFinal)
            => $"select * from vendasnfce_formaspag where sequencia >= {idInicial} and sequencia <= {idFinal}";
        #endregion
    }
}
