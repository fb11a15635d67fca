/*
 * Builds the tab set for a produced product around one shared FichaTecnicaViewModel. That instance
 * becomes its own tab and is also passed, with the same IWService, to the price view model, so
 * both tabs work on one object. The final order is product, taxation, tax reform, FichaTecnica,
 * price, stock.
 */
using System;
using Otus.Infraestrutura.ViewModels.Industria;
using Otus.Modulo.ProdutosServicos.ViewModels.Estoques;
using Otus.Modulo.ProdutosServicos.ViewModels.Precos;
using Otus.Modulo.ProdutosServicos.ViewModels.Produtos;
using Otus.Modulo.ProdutosServicos.ViewModels.ReformasTributaria;
using Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro
{
    public class ProdutoProduzido : TipoProduto
    {
        public ProdutoProduzido(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService, IWService service)
            : base(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService)
        {
            // Built from ProdutoEmpresa.FichaTecnica. It must exist before the price tab is
            // created because the price model takes it as an argument.
            var fichaTecnica = new FichaTecnicaViewModel(ProdutoServicoEmpresaDto.ProdutoEmpresa.FichaTecnica, service);
            AdicionarAba(new FichaTecnicaAbaViewModel(fichaTecnica));
            // This price model takes the FichaTecnica model and the service instead of an
            // empresaIsMatriz flag.
            AdicionarAba(new PrecoAbaViewModel(new PrecoProdutoProduzidoViewModel(ProdutoServicoEmpresaDto, fichaTecnica, service)));
            AdicionarAba(new EstoqueAbaViewModel(new EstoqueViewModel(ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque, ProdutoServicoEmpresaDto.ProdutoServico.Tipo)));
        }

        public override TipoProdutoServico Tipo { get { return TipoProdutoServico.Produzido; } }
    }
}
