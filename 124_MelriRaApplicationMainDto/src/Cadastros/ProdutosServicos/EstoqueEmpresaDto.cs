/*
 * Links a stock record to a company record. Both fields start as null-object instances, so a new
 * instance reads back placeholders instead of null, though the setters accept any value.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
#nullable disable
    public class EstoqueEmpresaDto
    {
        private EstoqueDto _estoque = new EstoqueDtoNull();
        private PessoaDto _empresa = new PessoaDtoNull();

        public EstoqueDto Estoque
        {
            get => _estoque;
            set => _estoque = value;
        }

        public PessoaDto Empresa
        {
            get => _empresa;
            set => _empresa = value;
        }
    }
}
