/*
 * Null-object form of ServicoEmpresaDto. Reads always return an empty code and a fresh
 * EntityDescricaoDtoNull, whatever was assigned.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class ServicoEmpresaDtoNull : ServicoEmpresaDto
    {
        public override string CodigoTributacaoMunicipio
        {
            get { return string.Empty; }
        }

        public override EntityDescricaoDto TributacaoMunicipal
        {
            get { return new EntityDescricaoDtoNull(); }
        }
    }
}
