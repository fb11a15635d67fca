/*
 * Groups a company, a profile and a configuration under one user profile entry, each defaulting to
 * a null object rather than null. The null subtype pins all three to null objects.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
    [KnownType(typeof(PerfilEmpresaDtoNull))]
    public class PerfilEmpresaDto
    {
        public virtual PessoaDto Empresa { get; set; } = new PessoaDtoNull();
        public virtual PerfilDto Perfil { get; set; } = new PerfilDtoNull();
        public virtual ConfiguracaoDto Configuracao { get; set; } = new ConfiguracaoDtoNull();
    }

    public class PerfilEmpresaDtoNull : PerfilEmpresaDto
    {
        /// <summary>
        /// Each read builds a new instance, so two reads never return the same reference.
        /// </summary>
        public override PessoaDto Empresa => new PessoaDtoNull();
        public override PerfilDto Perfil => new PerfilDtoNull();
        public override ConfiguracaoDto Configuracao => new ConfiguracaoDtoNull();
    }
}
