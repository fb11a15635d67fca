/*
 * Resolves a product search typed by the user. It reads the search text, a selection callback and
 * a validator from the command parameters. When the text finds a product and the validator accepts
 * it, the callback receives it directly; otherwise the supplied navigation action runs with the
 * same parameters.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;

namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class PesquisarMedicamentoFarmaciaPopular
    {
        public PesquisarMedicamentoFarmaciaPopular(IWService service)
        {
            Service = service;
        }

        public IWService Service { get; }

        public void Pesquisar(ISelecaoCommandParameter selecaoCommandParameter, Action<ISelecaoCommandParameter> navegar)
        {
            try
            {
                // Parameter keys are InformacaoPesquisa and the type names of the callback and
                // validator classes.
                var informacaoPesquisa = selecaoCommandParameter.Parametros["InformacaoPesquisa"] as string;
                var selecaoNavigateParameterCallBack = selecaoCommandParameter.Parametros[typeof(SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>).Name] as SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>;
                if (!string.IsNullOrEmpty(informacaoPesquisa))
                {
                    var pesquisa = Service.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(service => service.ObterProdutoServicoEmpresaPorIdentificador(informacaoPesquisa));
                    // A ProdutoServicoEmpresaDtoNull result means no product matched; a match must
                    // also pass the validator taken from the parameters.
                    if (pesquisa.IsNot<ProdutoServicoEmpresaDtoNull>() && (selecaoCommandParameter.Parametros[typeof(ValidateParameter<ProdutoServicoEmpresaDto>).Name] as ValidateParameter<ProdutoServicoEmpresaDto>).Execute(pesquisa))
                    {
                        selecaoNavigateParameterCallBack.CallBack(pesquisa);
                        return;
                    }
                }
                // Reached when the text is empty, nothing matches or the validator rejects the
                // product.
                navegar(selecaoCommandParameter);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user; neither the callback nor navegar runs afterwards.
                ex.ShowLastException();
            }
        }
    }
}
