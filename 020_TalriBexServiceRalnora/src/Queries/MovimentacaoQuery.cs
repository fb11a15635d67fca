/*
 * Holds raw SQL text for reading sales and purchases by id range. The two max queries give the
 * highest id in vendas or compras, and coalesce makes them return 0 when the table has no rows.
 * Each range method interpolates both bounds into the text, and both bounds are inclusive:
 * Operador(1, 100) selects rows whose id_venda runs from 1 to 100. Child rows are matched through
 * their parent's id column, which is id_venda, vendas_id, id_vendas or idmovimentacao depending on
 * the table.
 */
namespace TalriBex.ServiceRalnora.Queries
{
    public class MovimentacaoQuery
    {
        public static string MaxVendasIdMovimentacao => "select coalesce(max(id), 0) from vendas";

        public static string MaxComprasIdMovimentacao => "select coalesce(max(id), 0) from compras";
        
        public static string Operador(int idInicial, int idFinal)
        {
            return $"select * from mov_operadores where id_venda >={idInicial} and id_venda <= {idFinal}";
        }

        public static string PessoaAutorizadaNfe(int idInicial, int idFinal)
        {
            return $"select * from Nfe_AutXml where vendas_id >= {idInicial} and vendas_id <= {idFinal}";
        }

        public static string IteVenda(int idInicial, int idFinal)
        {
            return $"select * from itevendas where id_vendas >={idInicial} and id_vendas <={idFinal}";
        }

        /// <summary>
        /// Keeps only sales of modelo 55 or 65 whose nfref is null. VendaComReferencia keeps the
        /// non-null ones, so the two together cover every such sale in the range.
        /// </summary>
        public static string VendaSemReferencia(int idInicial, int idFinal)
            => $"select * from vendas where id >={idInicial} and id <={idFinal} and nfref is null and modelo in('55', '65')";

        public static string VendaComReferencia(int idInicial, int idFinal)
            => $"select * from vendas where id >={idInicial} and id <={idFinal} and nfref is not null and modelo in('55', '65')";

        public static string Compras(int idInicial, int idFinal) 
            => $@"select * from compras where id >= {idInicial} and id <= {idFinal}";

        public static string IteCompras(int idInicial, int idFinal) 
                => $@"select * from itecompras where idmovimentacao >= {idInicial} and idmovimentacao <= {idFinal}";

        public static string NotaReferenciada()
        {
            return "select * from nfref";
        }
    }
}
