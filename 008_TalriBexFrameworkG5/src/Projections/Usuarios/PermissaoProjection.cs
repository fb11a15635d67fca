/*
 * Turns stored per-user permission records into conversion profiles, one PerfilConversao per user.
 * ProjectListModelAsConversao loads the module catalogue from ItemListaPermissao into the static
 * _itensPermissao lookup, groups the records by UsuarioId and builds each user's profile; the
 * private methods read that lookup, so it must be loaded before them. For each record,
 * ObterDireitos decodes the stored restriction number as bit flags against the module's listed
 * restriction kinds, and a switch either applies the rights to that module alone or copies them to
 * a group of related modules. Profiles left with no restrictions are dropped.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Usuarios;
using TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Usuarios
{
    public static class PermissaoProjection
    {
        /// <summary>
        /// Module catalogue keyed by Modulo, replaced on every ProjectListModelAsConversao call and
        /// read by ProjectModelAsConversao and ObterDireitos; indexing an ILookup with a missing
        /// key yields an empty sequence, not an exception.
        /// </summary>
        private static ILookup<Modulo, PermissaoModulo> _itensPermissao;

        public static IEnumerable<PerfilConversao> ProjectListModelAsConversao(this IEnumerable<Permissao> permissoes, 
            IEnumerable<KeyValuePair<int, string>> usuarios)
        {
            var itemListaPermissao = new ItemListaPermissao();
            // Fills the catalogue before ItensPermissao is taken on the next line.
            itemListaPermissao.CarregarItens();
            _itensPermissao = itemListaPermissao.ItensPermissao;

            // The trailing ToList runs the whole projection inside this call, so every profile is
            // built against the lookup just assigned; profiles whose Restricoes is empty are then
            // filtered out.
            return permissoes
                .GroupBy(p => p.UsuarioId)
                .Select(p =>
                {
                    // If no entry in usuarios has this Id, FirstOrDefault returns
                    // default(KeyValuePair<int, string>), so the profile gets idFuncioanario 0 and
                    // the name "Perfil do usuário " with nothing after it. The list is scanned
                    // again for each group.
                    var usuario = usuarios.FirstOrDefault(u => u.Key == p.Key);
                    return ProjectModelAsConversao(p.ToList(), usuario.Key, usuario.Value);
                })
                .Where(p => p.Restricoes.Any())
                .ToList();
        }

        private static PerfilConversao ProjectModelAsConversao(
            IEnumerable<Permissao> permissoes,
            int idUsuario,
            string nomeUsuario)
        {
            var perfilConversao = new PerfilConversao();

            // Every profile gets id 0; only the name and the funcionario id vary per user.
            perfilConversao.SetarPerfil(
                id: 0,
                nome: $"Perfil do usuário {nomeUsuario}",
                idFuncioanario: idUsuario
            );

            foreach (var p in permissoes)
            {
                // Records for modules absent from the catalogue find no entry and are skipped,
                // adding nothing to the profile.
                var itemPermissao = _itensPermissao[p.Modulo].FirstOrDefault();
                if (itemPermissao == null)
                    continue;

                // Any exception while decoding or applying one record is caught and ignored, and
                // the loop moves on, so only that record's rights are lost.
                try
                {
                    // Example: if the module lists three restriction kinds and the stored number
                    // has only the first and third kinds' bits set, direitos holds three pairs,
                    // true, false, true, keyed by each kind's description.
                    var direitos = ObterDireitos(p.Modulo, p.Restricao);

                    // Modules with a case below fan the same rights out to related modules; any
                    // other module gets them only under its own code through the default branch.
                    switch (p.Modulo)
                    {
                        case Modulo.Pessoa:
                            SetarRestricaoPessoa(perfilConversao, direitos);
                            break;
                        case Modulo.ProdutosEServicosArvoreProduto:
                            SetarRestricaoProdutoEServico(perfilConversao, direitos);
                            break;
                        case Modulo.Turnos:
                            SetarRestricaoTurno(perfilConversao, direitos);
                            break;
                        case Modulo.TributacaoICMS:
                            SetarRestricaoTributacao(perfilConversao, direitos);
                            break;
                        case Modulo.Grade:
                            SetarRestricaoGrade(perfilConversao, direitos);
                            break;
                        case Modulo.ContaMovimentacoes:
                            SetarRestricaoContaMovimentacoes(perfilConversao, direitos);
                            break;
                        case Modulo.Configuracao:
                            SetarRestricaoConfiguracao(perfilConversao, direitos);
                            break;
                        case Modulo.MovimentacoesDeSaida:
                            SetarRestricaoMovimentacaoSaida(perfilConversao, direitos);
                            break;
                        default:
                            perfilConversao.SetarRestricao((int)p.Modulo, direitos);
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }

            return perfilConversao;
        }

        /// <summary>
        /// Rights on Pessoa are also applied to suppliers, carriers, staff and representatives,
        /// each under its own module code.
        /// </summary>
        private static void SetarRestricaoPessoa(PerfilConversao perfil, IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            perfil.SetarRestricao((int)Modulo.Pessoa, direitos);
            perfil.SetarRestricao((int)Modulo.Fornecedor, direitos);
            perfil.SetarRestricao((int)Modulo.Transportadora, direitos);
            perfil.SetarRestricao((int)Modulo.Colaboradores, direitos);
            perfil.SetarRestricao((int)Modulo.Representantes, direitos);
        }

        private static void SetarRestricaoProdutoEServico(PerfilConversao perfil, IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            perfil.SetarRestricao((int)Modulo.ProdutosEServicosArvoreProduto, direitos);
            perfil.SetarRestricao((int)Modulo.Departamento, direitos);
            perfil.SetarRestricao((int)Modulo.Favoritos, direitos);
        }

        private static void SetarRestricaoConfiguracao(PerfilConversao perfil, IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            perfil.SetarRestricao((int)Modulo.Configuracao, direitos);
            perfil.SetarRestricao((int)Modulo.Licenciamento, direitos);
            perfil.SetarRestricao((int)Modulo.Bancos, direitos);
        }

        private static void SetarRestricaoGrade(PerfilConversao perfil, IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            perfil.SetarRestricao((int)Modulo.Grade, direitos);
            perfil.SetarRestricao((int)Modulo.CadastroVariacao, direitos);
        }

        private static void SetarRestricaoContaMovimentacoes(PerfilConversao perfil, IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            perfil.SetarRestricao((int)Modulo.ContaMovimentacoes, direitos);
            perfil.SetarRestricao((int)Modulo.HistoricoMovimentacoesProdutosDeContas, direitos);
            perfil.SetarRestricao((int)Modulo.HistoricoMovimentacoesContasFinanceiras, direitos);
        }

        private static void SetarRestricaoTurno(PerfilConversao perfil, IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            perfil.SetarRestricao((int)Modulo.Turnos, direitos);
            perfil.SetarRestricao((int)Modulo.Usuario, direitos);
        }

        private static void SetarRestricaoMovimentacaoSaida(PerfilConversao perfil, IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            perfil.SetarRestricao((int)Modulo.MovimentacoesDeSaida, direitos);
            perfil.SetarRestricao((int)Modulo.MovimentacoesDeSaidaListaDePrecos, direitos);
        }

        /// <summary>
        /// Applies the rights to every Modulo value whose GetDescriptionEnum text is "Tributacoes",
        /// skipping TributacaoICMS by comparing names; the targets are read from the enum at run
        /// time, so a new module with that description is included without a change here.
        /// </summary>
        private static void SetarRestricaoTributacao(PerfilConversao perfil, IEnumerable<KeyValuePair<string, bool>> direitos)
        {
            var modulos = Enum.GetValues(typeof(Modulo)).Cast<Modulo>();
            var modulosTributacoes = modulos
                .Where(m => m.GetNameEnum() != Modulo.TributacaoICMS.ToString()
                    && m.GetDescriptionEnum() == "Tributacoes");

            foreach (var modulo in modulosTributacoes)
                perfil.SetarRestricao((int)modulo, direitos);
        }

        /// <summary>
        /// Returns one pair per restriction kind listed for the module, keyed by the kind's
        /// description, true when all of that kind's bits are set in restricao. Example: kind code
        /// 4 with restricao 6 gives 6 &amp; 4 = 4, true; kind code 1 gives 6 &amp; 1 = 0, false. A
        /// module with no catalogue entry makes the null-conditional chain short-circuit to null.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, bool>> ObterDireitos(Modulo modulo, int restricao)
        {
            return _itensPermissao[modulo]
                ?.FirstOrDefault()
                ?.Restricoes
                .Select(restricaoModulo => new { codigoRestricaoModulo = (int)restricaoModulo, restricaoModulo })
                .Select(b => new { selecionado = (restricao & b.codigoRestricaoModulo) == b.codigoRestricaoModulo, b })
                .Select(b => new KeyValuePair<string, bool>(b.b.restricaoModulo.GetDescriptionEnum(), b.selecionado))
                .ToList();
        }
    }
}
