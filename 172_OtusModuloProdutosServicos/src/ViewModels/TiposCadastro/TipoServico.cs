/*
 * Builds the tab set for a service directly on TipoCadastro, not TipoProduto. It therefore has no
 * product or stock tab and needs neither validarIdentificadores nor a CEST service. Its four tabs
 * are service, taxation, tax reform and price, in that order.
 */
using Otus.Modulo.ProdutosServicos.ViewModels.Precos;
using Otus.Modulo.ProdutosServicos.ViewModels.ReformasTributaria;
using Otus.Modulo.ProdutosServicos.ViewModels.Servicos;
using Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro
{
    public class TipoServico : TipoCadastro
    {
        public TipoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool empresaIsMatriz) : base(produtoServicoEmpresaDto, empresaIsMatriz)
        {
            AdicionarAba(new ServicoAbaViewModel(new ServicoViewModel(ProdutoServicoEmpresaDto, EmpresaIsMatriz)));
            // The service tax model takes only the DTO, without the CEST service that the product
            // tax model receives.
            AdicionarAba(new TributacaoAbaViewModel(new TributacaoServicoViewModel(ProdutoServicoEmpresaDto)));
            AdicionarAba(new ReformaTributariaAbaViewModel(new ReformaTributariaViewModel(ProdutoServicoEmpresaDto)));
            AdicionarAba(new PrecoAbaViewModel(new PrecoServicoViewModel(ProdutoServicoEmpresaDto)));
        }

        public override TipoProdutoServico Tipo { get { return TipoProdutoServico.Servico; } }
    }
}
