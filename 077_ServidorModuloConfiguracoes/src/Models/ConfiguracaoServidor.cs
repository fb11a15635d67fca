/*
 * Holds the company, the server settings DTO and the logged-in user's authorization together, and
 * derives support and reseller flags from the user name; only Dto can be replaced after
 * construction by outside code.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Servidor.Modulo.Configuracoes.Models
{
    public class ConfiguracaoServidor
    {
        public ConfiguracaoServidor(PessoaDto empresa, ConfiguracaoServidorDto dto, AutorizacaoDto autorizacao)
        {
            Empresa = empresa;
            Dto = dto;
            AutorizacaoUsuarioLogado = autorizacao;
        }

        public PessoaDto Empresa { get; protected set; }
        public ConfiguracaoServidorDto Dto { get; set; }
        public AutorizacaoDto AutorizacaoUsuarioLogado { get; protected set; }
        /// <summary>
        /// Takes the text before the first space and lowercases it, so "Suporte Tecnico" gives
        /// "suporte" and true while "Suportes" gives false; the authorization and its NomeUsuario
        /// must be non-null.
        /// </summary>
        public bool UsuarioSuporteLogado => AutorizacaoUsuarioLogado.NomeUsuario.Split(' ')[0].ToLower().Equals("suporte");
        public bool UsuarioRevendaLogado => AutorizacaoUsuarioLogado.NomeUsuario.Split(' ')[0].ToLower().Equals("revendedor");
    }
}
