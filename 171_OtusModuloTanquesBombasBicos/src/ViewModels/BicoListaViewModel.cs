/*
 * List screen for BicoDto records, fed by separate active and inactive sources. It opens the add
 * and update views by their navigation names and narrows editing rights.
 */
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.TanquesBombasBicos.Views;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BicoListaViewModel : ListaEntity<BicoDto, BicoViewModel,
        IBicoModuleService, Bico>
    {
        public BicoListaViewModel(ISessao sessao, IEntityAtivos<BicoDto, IBicoModuleService> ativos,
            IEntityInativos<BicoDto, IBicoModuleService> inativos)
            : base(sessao, nameof(BicoFichaAdicionarView), nameof(BicoFichaAtualizarView), ativos, inativos)
        {
        }

        public override bool PodeEditar()
        {
            // Editing needs the base check plus at least one of these: IsPaf false, the company's
            // UF without a perfil, or a support user. For example, IsPaf true, TemPerfil true and
            // support false gives false.
            return base.PodeEditar() &&
                   (!DadosSistema.IsPaf ||
                    !DadosSistema.UFEmpresaLogada.TemPerfil ||
                    DadosSistema.UsuarioSuporteLogado);
        }
    }
}
