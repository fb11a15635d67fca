/*
 * Holds the single "service provided on a public road" flag of a service, copied from
 * Dto.ProdutoServico.Servico when ProjectedAsViewModel runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Servicos
{
    public class InformacoesExtrasPadrao : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        public InformacoesExtrasPadrao(ProdutoServicoEmpresaDto dto)
            : base(dto)
        { }

        public bool ServicoPrestadoEmViaPublica
        {
            get { return GetProperty(() => ServicoPrestadoEmViaPublica); }
            set { SetProperty(() => ServicoPrestadoEmViaPublica, value); }
        }

        public override void ProjectedAsViewModel()
        {
            ServicoPrestadoEmViaPublica = Dto.ProdutoServico.Servico.ServicoPrestadoEmViaPublica;
        }
    }
}
