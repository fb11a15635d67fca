/*
 * Declares the module permission set that AuxiliarItemPermissao registers: CarregarItens adds one
 * PermissaoModulo per module to the inherited ItensPermissao collection, each built by a private
 * factory that pairs a Modulo value with the restriction kinds that module offers. The factories
 * keep no state and build a new object and list on every call. In PermissaoProjection a
 * PermissaoModulo's Restricoes are read back as bit flags, in list order, to turn a stored
 * restriction number into named on/off rights for that module.
 */
using System.Collections.Generic;
using TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos.Base;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos
{
    /// <summary>
    /// Subclass of ItemPermissao whose only override fills ItensPermissao; it adds no fields of its
    /// own.
    /// </summary>
    public class AuxiliarItemPermissao : ItemPermissao
    {
        /// <summary>
        /// Makes sixteen Add calls, one per private factory; no entry depends on another, so each
        /// call can be moved without changing what the entry holds.
        /// </summary>
        public override void CarregarItens()
        {
            ItensPermissao.Add(RegistrarItemPermissaoGestaoEmpresarial());
            ItensPermissao.Add(RegistrarItemPermissaoConfiguracoes());
            ItensPermissao.Add(RegistrarItemPermissaoRelatorios());
            ItensPermissao.Add(RegistrarItemPermissaoLivrosMovimentacoesCombustiveis());
            ItensPermissao.Add(RegistrarItemPermissaoLivrosEtiquetas());
            ItensPermissao.Add(RegistrarItemPermissaoGeradorDeArquivoParaBalancas());
            ItensPermissao.Add(RegistrarItemPermissaoGeradorDeInventario());
            ItensPermissao.Add(RegistrarItemPermissaoMovimentacoesInutilizacao());
            ItensPermissao.Add(RegistrarItemPermissaoComissoes());
            ItensPermissao.Add(RegistrarItemPermissaoDeclaracoesDeExportacao());
            ItensPermissao.Add(RegistrarItemPermissaoTurnos());
            ItensPermissao.Add(RegistrarItemPermissaoFarmaciasSngpc());
            ItensPermissao.Add(RegistrarItemPermissaoGeradorDeArquivoParaConsultaPrecos());
            ItensPermissao.Add(RegistrarItemPermissaoSpedFiscal());
            ItensPermissao.Add(RegistrarItemPermissaoSintegra());
            ItensPermissao.Add(RegistrarItemPermissaoEfdContribuicao());
        }

        /// <summary>
        /// Offers only DarPermissao for GestaoEmpresarial, so the rights decoded for this module
        /// hold a single pair.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoGestaoEmpresarial()
        {
            return new PermissaoModulo(
                Modulo.GestaoEmpresarial,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao });
        }

        /// <summary>
        /// Configuracao lists DarPermissao and AutorizarLiberarManutencao but not Manutencao, so a
        /// stored restriction number yields exactly two rights for this module, whatever other bits
        /// it has set.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoConfiguracoes()
        {
            return new PermissaoModulo(
                Modulo.Configuracao,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao, RestricoesPorUsuario.AutorizarLiberarManutencao });
        }

        private PermissaoModulo RegistrarItemPermissaoRelatorios()
        {
            return new PermissaoModulo(
                Modulo.Relatorios,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao });
        }

        /// <summary>
        /// Full three-kind list: DarPermissao, Manutencao and AutorizarLiberarManutencao, in that
        /// order; the same list is used for fuel movements, labels, NF-e inutilizations, export
        /// declarations and shifts.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoFarmaciasSngpc()
        {
            return new PermissaoModulo(
                Modulo.FarmaciasSngpc,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao, RestricoesPorUsuario.Manutencao, RestricoesPorUsuario.AutorizarLiberarManutencao });
        }

        private PermissaoModulo RegistrarItemPermissaoLivrosMovimentacoesCombustiveis()
        {
            return new PermissaoModulo(
                Modulo.LivroMovimentacaoCombustiveis,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao, RestricoesPorUsuario.Manutencao, RestricoesPorUsuario.AutorizarLiberarManutencao });
        }

        private PermissaoModulo RegistrarItemPermissaoLivrosEtiquetas()
        {
            return new PermissaoModulo(
                Modulo.Etiquetas,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao, RestricoesPorUsuario.Manutencao, RestricoesPorUsuario.AutorizarLiberarManutencao });
        }

        /// <summary>
        /// Like the reports, commissions, inventory, price-lookup file and SPED, Sintegra and EFD
        /// export modules, this one offers DarPermissao alone.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoGeradorDeArquivoParaBalancas()
        {
            return new PermissaoModulo(
                Modulo.ArquivosParaBalancas,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao });
        }

        private PermissaoModulo RegistrarItemPermissaoGeradorDeInventario()
        {
            return new PermissaoModulo(
                Modulo.Inventario,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao });
        }

        private PermissaoModulo RegistrarItemPermissaoMovimentacoesInutilizacao()
        {
            return new PermissaoModulo(
                Modulo.InutilizacoesDeNfe,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao, RestricoesPorUsuario.Manutencao, RestricoesPorUsuario.AutorizarLiberarManutencao });
        }

        private PermissaoModulo RegistrarItemPermissaoComissoes()
        {
            return new PermissaoModulo(
                Modulo.CalculoDeComissoes,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao });
        }

        private PermissaoModulo RegistrarItemPermissaoDeclaracoesDeExportacao()
        {
            return new PermissaoModulo(
                Modulo.DeclaracaoDeExportacao,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao, RestricoesPorUsuario.Manutencao, RestricoesPorUsuario.AutorizarLiberarManutencao });
        }

        /// <summary>
        /// Turnos also has its own branch in PermissaoProjection, where the rights decoded from
        /// this list are copied to Modulo.Usuario as well.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoTurnos()
        {
            return new PermissaoModulo(
                Modulo.Turnos,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao, RestricoesPorUsuario.Manutencao, RestricoesPorUsuario.AutorizarLiberarManutencao });
        }

        private PermissaoModulo RegistrarItemPermissaoConcentradores()
        {
            return new PermissaoModulo(
                Modulo.Concentrador,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao, RestricoesPorUsuario.Manutencao, RestricoesPorUsuario.AutorizarLiberarManutencao });
        }

        private PermissaoModulo RegistrarItemPermissaoGeradorDeArquivoParaConsultaPrecos()
        {
            return new PermissaoModulo(
                Modulo.ArquivoParaConsultaPrecos,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao });
        }

        private PermissaoModulo RegistrarItemPermissaoSpedFiscal()
        {
            return new PermissaoModulo(
                Modulo.SpedFiscalExportacao,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao });
        }

        private PermissaoModulo RegistrarItemPermissaoSintegra()
        {
            return new PermissaoModulo(
                Modulo.SintegraExportacao,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao });
        }

        /// <summary>
        /// Last factory called by CarregarItens; a new module needs both a factory like this and an
        /// Add line there.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoEfdContribuicao()
        {
            return new PermissaoModulo(
                Modulo.EFDContribuicaoExportacao,
                new List<RestricoesPorUsuario> { RestricoesPorUsuario.DarPermissao });
        }
    }
}
