/*
 * Declares which restriction options each cadastro module can carry in a user profile.
 * CarregarItens overrides the ItemPermissao hook and adds one PermissaoModulo per registered
 * module to the inherited ItensPermissao collection. Each private Registrar method pairs a Modulo
 * value with a freshly built RestricoesPorUsuario list and returns it without touching any field,
 * so the inherited collection is the only state involved. Most modules offer Visualizar, Alterar
 * and Adicionar, while Pessoas and ProdutosServicos carry extra options. The order of the Add
 * calls, not the order in which the methods are declared, decides the order of the entries.
 */
using System.Collections.Generic;
using TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos.Base;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos
{
    /// <summary>
    /// Holds no fields of its own; the ItensPermissao collection it fills comes from the base class
    /// ItemPermissao.
    /// </summary>
    public class CadastroItemPermissao : ItemPermissao
    {
        /// <summary>
        /// Adds entries one at a time in the sequence below and does not clear ItensPermissao
        /// first, so they go in after anything the collection already holds.
        /// </summary>
        public override void CarregarItens()
        {
            // Pessoas is added first, and its entry is the only one in this set that offers
            // NaocontabilizaNasEstatisticas.
            ItensPermissao.Add(RegistrarItemPermissaoPessoas());
            ItensPermissao.Add(RegistrarItemPermissaoProdutoEServico());
            ItensPermissao.Add(RegistrarItemPermissaoPromocoes());
            ItensPermissao.Add(RegistrarItemPermissaoGrupos());
            ItensPermissao.Add(RegistrarItemPermissaoTabelasPreco());
            ItensPermissao.Add(RegistrarItemPermissaoGrades());
            ItensPermissao.Add(RegistrarItemPermissaoRelacaoProdutosPessoas());
            ItensPermissao.Add(RegistrarItemPermissaoRelacoesVendedoresClientes());
            ItensPermissao.Add(RegistrarItemPermissaoKits());
            // Bicos and TanquesBombasBicos are distinct Modulo values, each registered with its
            // own entry and its own restriction list.
            ItensPermissao.Add(RegistrarItemPermissaoBicos());
            ItensPermissao.Add(RegistrarItemPermissaoTanquesBombasBicos());
            ItensPermissao.Add(RegistrarItemPermissaoCadastroDeFretes());
            // Cost-price and sale-price index calculations are separate modules, added back to
            // back and built the same way.
            ItensPermissao.Add(RegistrarItemPermissaoIndicesCalculosPrecoDeCusto());
            ItensPermissao.Add(RegistrarItemPermissaoIndicesCalculosPrecoDeVenda());
            ItensPermissao.Add(RegistrarItemPermissaoMarcas());
            ItensPermissao.Add(RegistrarItemPermissaoUnidadesMedida());
            ItensPermissao.Add(RegistrarItemPermissaoTributacoes());
            // The last three entries, Setores, Profissoes and Cfops, come from builders that list
            // their options in a different order from the rest.
            ItensPermissao.Add(RegistrarItemPermissaoSetores());
            ItensPermissao.Add(RegistrarItemPermissaoProfissoes());
            ItensPermissao.Add(RegistrarItemPermissaoCfops());
        }

        /// <summary>
        /// Builds the Pessoas entry with four options: the basic three plus
        /// NaocontabilizaNasEstatisticas. A new list is created on every call, so no two entries
        /// share a list instance.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoPessoas()
        {
            return new PermissaoModulo(Modulo.Pessoas, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
                RestricoesPorUsuario.NaocontabilizaNasEstatisticas
            });
        }

        /// <summary>
        /// ProdutosServicos has the widest set here, five options: the basic three plus
        /// LimitarApenasParaOsSetoresDestePerfil and
        /// CoBloqueiaAlteracoesQuandoOProdutoEstaEmPromocaoVigente.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoProdutoEServico()
        {
            return new PermissaoModulo(Modulo.ProdutosServicos, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
                RestricoesPorUsuario.LimitarApenasParaOsSetoresDestePerfil,
                RestricoesPorUsuario.CoBloqueiaAlteracoesQuandoOProdutoEstaEmPromocaoVigente
            });
        }

        /// <summary>
        /// Promocoes uses the common three-option shape. The trailing comma after the last element
        /// is allowed in a C# collection initializer and adds no element.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoPromocoes()
        {
            return new PermissaoModulo(Modulo.Promocoes, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoGrupos()
        {
            return new PermissaoModulo(Modulo.Grupos, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoTabelasPreco()
        {
            return new PermissaoModulo(Modulo.TabelasPreco, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoGrades()
        {
            return new PermissaoModulo(Modulo.Grades, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoRelacaoProdutosPessoas()
        {
            return new PermissaoModulo(Modulo.RelacaoProdutosPessoas, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        /// <summary>
        /// Declared ahead of RegistrarItemPermissaoBicos, yet CarregarItens adds it right after the
        /// Bicos entry, because only the Add sequence fixes positions.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoTanquesBombasBicos()
        {
            return new PermissaoModulo(Modulo.TanquesBombasBicos, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoMesasContasClientes()
        {
            return new PermissaoModulo(Modulo.MesasContasClientes, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        /// <summary>
        /// The method name and the Modulo member are worded differently
        /// (RelacaoDeVendedoresEClientes), so search by the enum member when tracing this entry.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoRelacoesVendedoresClientes()
        {
            return new PermissaoModulo(Modulo.RelacaoDeVendedoresEClientes, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        /// <summary>
        /// Kits are registered under Modulo.ProdutosKit with the common three options.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoKits()
        {
            return new PermissaoModulo(Modulo.ProdutosKit, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoAlteracaoDePrecos()
        {
            return new PermissaoModulo(Modulo.AlteracaoDePrecos, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar
            });
        }

        private PermissaoModulo RegistrarItemPermissaoBicos()
        {
            return new PermissaoModulo(Modulo.Bicos, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        /// <summary>
        /// Freight records use the common three-option shape, matching the index, brand and unit
        /// builders that follow.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoCadastroDeFretes()
        {
            return new PermissaoModulo(Modulo.CadastroDeFretes, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoImpressoras()
        {
            return new PermissaoModulo(Modulo.Impressoras, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoIndicesCalculosPrecoDeCusto()
        {
            return new PermissaoModulo(Modulo.IndicesCalculosPrecoDeCusto, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoIndicesCalculosPrecoDeVenda()
        {
            return new PermissaoModulo(Modulo.IndicesCalculosPrecoDeVenda, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoMarcas()
        {
            return new PermissaoModulo(Modulo.Marcas, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoUnidadesMedida()
        {
            return new PermissaoModulo(Modulo.UnidadesMedida, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoTributacoes()
        {
            return new PermissaoModulo(Modulo.Tributacoes, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        /// <summary>
        /// Setores, Profissoes and Cfops put Alterar before Visualizar. They hold the same three
        /// options as the common shape, and only the order inside the list differs.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoSetores()
        {
            return new PermissaoModulo(Modulo.Setores, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Adicionar
            });
        }

        private PermissaoModulo RegistrarItemPermissaoProfissoes()
        {
            return new PermissaoModulo(Modulo.Profissoes, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Adicionar
            });
        }

        private PermissaoModulo RegistrarItemPermissaoCfops()
        {
            return new PermissaoModulo(Modulo.Cfops, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Adicionar
            });
        }
    }
}
