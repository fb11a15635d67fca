/*
 * Rebuilds PAF keys on stored records and clears PAF register data. RecriarChavePafCadastros runs
 * six revalidation steps in a fixed order, from tax rules through prices and tanks to products.
 * Each step threads the accumulated error text through and appends its own failure instead of
 * throwing, so one failing step does not stop the rest. Any collected text is raised as a single
 * exception at the end. ExcluirRegistrosPaf is separate: it wipes the register data and then
 * resets the register number from the product count.
 */
using System;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
    public class PafService : IPafService
    {
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryBaseWrite<ProdutoServicoEmpresa> _produtoServicoEmpresaRepositoryWrite;

        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly IRepositoryBaseWrite<ProdutoServico> _produtoServicoRepositoryWrite;
        private readonly IPrecoRepositoryRead _precoRepositoryRead;
        private readonly IRepositoryBaseWrite<Preco> _precoRepositoryWrite;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryBaseWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
        private readonly IRepositoryRead<TributacaoMunicipal> _tributacaoMunicipalRepositoryRead;
        private readonly IRepositoryBaseWrite<TributacaoMunicipal> _tributacaoMunicipalRepositoryWrite;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;
        private readonly IRepositoryBaseWrite<Tanque> _tanqueRepositoryWrite;
        private readonly IRegistroPafEcfRepositoryWrite _registrosPafRepositoryWrite;
        private readonly IRepositoryBaseWrite<NumeroRegistroPafEcf> _numeroRegistrosPafRepositoryWrite;

        public PafService(IInstanciaService instanciaService)
        {
            _produtoServicoRepositoryRead = instanciaService.RetornarInstancia<IProdutoServicoRepositoryRead>();
            _produtoServicoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ProdutoServico>>();
            _produtoServicoEmpresaRepositoryRead = instanciaService.RetornarInstancia<IProdutoServicoEmpresaRepositoryRead>();
            _produtoServicoEmpresaRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ProdutoServicoEmpresa>>();
            _precoRepositoryRead = instanciaService.RetornarInstancia<IPrecoRepositoryRead>();
            _precoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<Preco>>();
            _tributacaoEstadualRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<TributacaoEstadual>>();
            _tributacaoEstadualRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<TributacaoEstadual>>();
            _tributacaoMunicipalRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<TributacaoMunicipal>>();
            _tributacaoMunicipalRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<TributacaoMunicipal>>();
            _tanqueRepositoryRead = instanciaService.RetornarInstancia<ITanqueRepositoryRead>();
            _tanqueRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<Tanque>>();
            _registrosPafRepositoryWrite = instanciaService.RetornarInstancia<IRegistroPafEcfRepositoryWrite>();
            _numeroRegistrosPafRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<NumeroRegistroPafEcf>>();
        }

        /// <summary>
        /// The empresaReferencia argument narrows only the tank step and the company-product step;
        /// the other steps cover all records.
        /// </summary>
        public void RecriarChavePafCadastros(string empresaReferencia)
        {
            var retorno = string.Empty;

            // Each step returns the string it received with its own message appended. For example,
            // if the price step fails with "timeout" and the tank step fails with "x", the final
            // text is "Preços: timeout;\nTanques: x;\n".
            retorno = RevalidarChavePafTributacoesEstaduais(retorno);
            retorno = RevalidarChavePafTributacoesMunicipais(retorno);
            retorno = RevalidarChavePafPrecos(retorno);
            retorno = RevalidarChavePafTanques(retorno, empresaReferencia);
            retorno = RevalidarChavePafProdutosServicos(retorno);
            retorno = RevalidarChavePafProdutosServicosEmpresa(retorno, empresaReferencia);

            // The exception is thrown only after every step has run, so steps that succeeded have
            // already written their updates.
            if (!string.IsNullOrEmpty(retorno)) throw new Exception(retorno);
        }

        /// <summary>
        /// The order matters: the register collection is dropped and the number records are deleted
        /// before the register number is recomputed.
        /// </summary>
        public void ExcluirRegistrosPaf()
        {
            _registrosPafRepositoryWrite.DropCollection();
            _numeroRegistrosPafRepositoryWrite.DeleteAll();
            // The value passed is the count of all ProdutoServico records, obtained through the
            // unrestricted specification.
            _registrosPafRepositoryWrite.AtualizarNumeroRegistroPafEcf(_produtoServicoRepositoryRead.Count(EntityBaseSpecification<ProdutoServico>.All()));
        }

        /// <summary>
        /// Unlike the other steps, this one does not filter on ChavePafValida. It recreates the key
        /// on every company-product record returned for empresaReferencia.
        /// </summary>
        private string RevalidarChavePafProdutosServicosEmpresa(string erro, string empresaReferencia)
        {
            try
            {
                // The Find call is asynchronous, and .Result blocks until it completes. Its Lista
                // is materialized before each record's key is rebuilt.
                var produtoServicoEmpresaList = _produtoServicoEmpresaRepositoryRead.Find(EntityBaseSpecification<ProdutoServico>.All(), string.Empty, empresaReferencia).Result.Lista.ToList().Select(produtoServico => produtoServico.RecriarChavePaf());
                // Update runs only when at least one record was found, so an empty result causes
                // no write.
                if (produtoServicoEmpresaList.Any()) _produtoServicoEmpresaRepositoryWrite.Update(produtoServicoEmpresaList);
            }
            catch (Exception ex)
            {
                // The exception message is kept, and processing continues with the next step in
                // RecriarChavePafCadastros.
                erro += string.Format("Produto Serviço Empresa: {0};\n", ex.Message);
            }

            return erro;
        }

        private string RevalidarChavePafProdutosServicos(string erro)
        {
            try
            {
                // Only products whose ChavePafValida is false are selected, so products with valid
                // keys are left untouched.
                var produtoServicoEmpresaList = _produtoServicoRepositoryRead.Find(EntitySpecification<ProdutoServico>.All()).Where(produtoServico => !produtoServico.ChavePafValida).ToList().Select(produtoServico => produtoServico.RecriarChavePaf());
                if (produtoServicoEmpresaList.Any()) _produtoServicoRepositoryWrite.Update(produtoServicoEmpresaList);
            }
            catch (Exception ex)
            {
                erro += string.Format("Produto Serviço: {0};\n", ex.Message);
            }

            return erro;
        }

        private string RevalidarChavePafTributacoesEstaduais(string erro)
        {
            try
            {
                // The lambda parameter is named produtoServico, but the items are
                // TributacaoEstadual records filtered on their own ChavePafValida.
                var tributacaoEstadualList = _tributacaoEstadualRepositoryRead.Find(EntityBaseSpecification<TributacaoEstadual>.All()).Where(produtoServico => !produtoServico.ChavePafValida).ToList().Select(produtoServico => produtoServico.RecriarChavePaf());
                if (tributacaoEstadualList.Any()) _tributacaoEstadualRepositoryWrite.Update(tributacaoEstadualList);
            }
            catch (Exception ex)
            {
                erro += string.Format("Tributações Estaduais: {0};\n", ex.Message);
            }

            return erro;
        }

        private string RevalidarChavePafTributacoesMunicipais(string erro)
        {
            try
            {
                // This follows the same pattern as the state tax step: load all records, keep
                // those with invalid keys, and rebuild their keys.
                var tributacaoMunicipalList = _tributacaoMunicipalRepositoryRead.Find(EntityBaseSpecification<TributacaoMunicipal>.All()).Where(tributacaoMunicipal => !tributacaoMunicipal.ChavePafValida).ToList().Select(tributacaoMunicipal => tributacaoMunicipal.RecriarChavePaf());
                if (tributacaoMunicipalList.Any()) _tributacaoMunicipalRepositoryWrite.Update(tributacaoMunicipalList);
            }
            catch (Exception ex)
            {
                erro += string.Format("Tributações Municipais: {0};\n", ex.Message);
            }

            return erro;
        }

        /// <summary>
        /// Prices are reached indirectly. A price is checked only if some company-product record
        /// references it through PrecoReferencia.
        /// </summary>
        private string RevalidarChavePafPrecos(string erro)
        {
            try
            {
                // No company is passed, so company-product records from every company contribute
                // price references.
                var produtoServicoEmpresaAll = _produtoServicoEmpresaRepositoryRead.Find(EntityBaseSpecification<ProdutoServicoEmpresa>.All(), string.Empty).Result.Lista;
                // GetIn loads the prices whose Id appears in the collected references. Of those,
                // only prices with invalid keys have their keys rebuilt.
                var produtoServicoEmpresaList = _precoRepositoryRead.GetIn(x => x.Id, produtoServicoEmpresaAll.Select(x => x.PrecoReferencia)).Where(produtoServico => !produtoServico.ChavePafValida).ToList().Select(produtoServico => produtoServico.RecriarChavePaf());
                if (produtoServicoEmpresaList.Any()) _precoRepositoryWrite.Update(produtoServicoEmpresaList);
            }
            catch (Exception ex)
            {
                erro += string.Format("Preços: {0};\n", ex.Message);
            }

            return erro;
        }

        private string RevalidarChavePafTanques(string erro, string empresaReferencia)
        {
            try
            {
                // Tanks are limited to empresaReferencia and filtered through the
                // IsChavePafValida() method rather than a property, keeping only those whose key
                // is not valid.
                var tanqueList = _tanqueRepositoryRead.Find(EntityBaseSpecification<Tanque>.All(), string.Empty, empresaReferencia).Result.Lista.Where(tanque => !tanque.IsChavePafValida()).ToList().Select(tanque => tanque.RecriarChavePaf());
                if (tanqueList.Any()) _tanqueRepositoryWrite.Update(tanqueList);
            }
            catch (Exception ex)
            {
                // Tank failures are labelled "Tanques" in the combined message that
                // RecriarChavePafCadastros throws.
                erro += string.Format("Tanques: {0};\n", ex.Message);
            }

            return erro;
        }
    }
}
