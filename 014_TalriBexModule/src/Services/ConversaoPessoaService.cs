/*
 * Converts people-related registration data in four steps run in a fixed order: professions,
 * people, users with their profiles, and product-supplier relations. The system type is read once
 * from configuration into a field at the start of the run, and each gated step checks that field
 * to decide whether to skip itself, except for the Reals check, which re-reads the configuration.
 * People are converted for every system type. Each step that runs logs a projection message,
 * builds its list through a builder service, logs a conversion message and saves the list with the
 * same service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Usuarios.Persistents;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using TalriBex.Framework.Systems.Enums;
using TalriBex.Module.Services.Interfaces;
using TalriBex.Module.Util;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;

namespace TalriBex.Module.Services
{
    public class ConversaoPessoaService : IConversaoPessoaService
    {
        private readonly IConversaoMensagemService _conversaoMensagemService;
        private readonly IMontarRelacaoProdutoFornecedorService _relacaoProdutoFornecedorService;
        private readonly IMontarProfissaoService _montarProfissaoService;
        private readonly IMontarPessoaService _montarPessoaService;
        private readonly IMontarUsuarioService _montarUsuarioService;
        /// <summary>
        /// Holds the configured system type for the current run. It is set only at the start of
        /// ProcessarConversaoPessoas, so the private steps rely on running after that assignment;
        /// before it, they would see the enum's default value.
        /// </summary>
        private TipoSistema _sistema;

        public ConversaoPessoaService(IConversaoMensagemService conversaoMensagemService,
            IMontarRelacaoProdutoFornecedorService relacaoProdutoFornecedorService, IMontarProfissaoService montarProfissaoService, IMontarPessoaService montarPessoaService, IMontarUsuarioService montarUsuarioService)
        {
            _conversaoMensagemService = conversaoMensagemService;
            _relacaoProdutoFornecedorService = relacaoProdutoFornecedorService;
            _montarProfissaoService = montarProfissaoService;
            _montarPessoaService = montarPessoaService;
            _montarUsuarioService = montarUsuarioService;
        }

        /// <summary>
        /// Example of the gates: with NorronorSeller configured, professions and users are skipped
        /// while people and product-supplier relations run. With Era, Plenen or Sgba, only people
        /// run. With ZenrizoWeb, people and relations run.
        /// </summary>
        public async Task ProcessarConversaoPessoas()
        {
            // Must come before the steps below, since they read _sistema rather than the
            // configuration.
            _sistema = ObterTipoSistema();
            await ProcessarConversaoProfissao();
            await ProcessarConversaoPessoa();
            await ProcessarConversaoUsuario();
            await ProcessarConversaoRelacaoProdutoFornecedor();
        }

        private TipoSistema ObterTipoSistema()
        {
            return HelperExtensions.StringToEnum<TipoSistema>(InformacaoPadrao.TipoSistema);
        }

        /// <summary>
        /// Skipped for Era, Plenen, Sgba and Reals. Unlike professions and users, it still runs for
        /// ZenrizoWeb and NorronorSeller.
        /// </summary>
        private async Task ProcessarConversaoRelacaoProdutoFornecedor()
        {
            // The first three checks use the cached field, while Reals is compared against a fresh
            // read of the configuration. Both reflect the same setting as long as it does not
            // change during the run.
            if (_sistema == TipoSistema.Era || _sistema == TipoSistema.Plenen || _sistema == TipoSistema.Sgba || ObterTipoSistema() == TipoSistema.Reals) return;
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoRelacaoProdutoFornecedor());
            var relacoesProdutoFornecedor =
                await _relacaoProdutoFornecedorService.MontarListaRelacaoProdutoFornecedor();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoRelacaoProdutoFornecedor());
            await _relacaoProdutoFornecedorService.SalvarListaRelacaoProdutoFornecedor(relacoesProdutoFornecedor);
        }

        /// <summary>
        /// Skipped for ZenrizoWeb, Era, Plenen, NorronorSeller, Sgba and Reals. This is the same skip
        /// list as the users step.
        /// </summary>
        private async Task ProcessarConversaoProfissao()
        {
            if (_sistema == TipoSistema.ZenrizoWeb || _sistema == TipoSistema.Era || _sistema == TipoSistema.Plenen || _sistema == TipoSistema.NorronorSeller ||
                _sistema == TipoSistema.Sgba || ObterTipoSistema() == TipoSistema.Reals) return;
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoProfissao());
            IEnumerable<Framework.Models.Persistent<Profissao>> profissoes =
                await _montarProfissaoService.MontarListaProfissoes();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoProfissao());
            await _montarProfissaoService.SalvarListaProfissoes(profissoes);
        }

        /// <summary>
        /// Not gated, so people are converted for every system type, including those that skip
        /// every other step here.
        /// </summary>
        private async Task ProcessarConversaoPessoa()
        {
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoPessoa());
            IEnumerable<Framework.Models.Persistent<Pessoa>> pessoas = await _montarPessoaService.MontarListaPessoas();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoPessoa());
            await _montarPessoaService.SalvarListaPessoas(pessoas);
        }

        private async Task ProcessarConversaoUsuario()
        {
            if (_sistema == TipoSistema.ZenrizoWeb || _sistema == TipoSistema.Era || _sistema == TipoSistema.Plenen || _sistema == TipoSistema.NorronorSeller ||
                _sistema == TipoSistema.Sgba || ObterTipoSistema() == TipoSistema.Reals) return;
            // Profiles are built and saved before users because the user list is built from these
            // profiles.
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoPerfil());
            var perfis = await _montarUsuarioService.MontarListaPerfis();
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoPerfil());
            await _montarUsuarioService.SalvarListaPerfis(perfis);
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ProjecaoUsuario());
            IEnumerable<Framework.Models.Persistent<Usuario>> usuarios =
                await _montarUsuarioService.MontarListaUsuarios(perfis.Select(p=>p.Obj));
            _conversaoMensagemService.RegistrarMensagem(MensagemPersonalizada.ConversaoUsuario());
            await _montarUsuarioService.SalvarListaUsuarios(usuarios);
        }
    }
}
