/*
 * Base for every registration type. It holds the DTO and an ordered list of tab view models that
 * derived constructors fill through AdicionarAba. Tabs keep the order in which they are added,
 * with base constructors first. Callers read Abas and Descricao, and Dispose empties the list.
 */
using System;
using System.Collections.Generic;
using Otus.Modulo.ProdutosServicos.ViewModels.Precos;
using Otus.Modulo.ProdutosServicos.ViewModels.Produtos;
using Otus.Modulo.ProdutosServicos.ViewModels.ReformasTributaria;
using Otus.Modulo.ProdutosServicos.ViewModels.Servicos;
using Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro
{
    public abstract class TipoCadastro : IDisposable
    {
        /// <summary>
        /// Set to null by Dispose, so Abas, AdicionarAba and a second Dispose must not run after
        /// it.
        /// </summary>
        private IList<IAbaViewModelBase> _abas = new List<IAbaViewModelBase>();

        protected TipoCadastro(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool empresaIsMatriz)
        {
            ProdutoServicoEmpresaDto = produtoServicoEmpresaDto;
            EmpresaIsMatriz = true;
        }

        /// <summary>
        /// Computed on every read from the Tipo that each derived class returns.
        /// </summary>
        public string Descricao { get { return HelperEnum.RetornarDescricao(Tipo); } }

        /// <summary>
        /// Tab view models get this reference at construction, so replacing the property later does
        /// not change what existing tabs hold.
        /// </summary>
        protected ProdutoServicoEmpresaDto ProdutoServicoEmpresaDto { get; set; }

        public bool EmpresaIsMatriz { get; }

        /// <summary>
        /// Returns a new copy on each call, so callers cannot change the internal list, and a copy
        /// already taken does not see later additions.
        /// </summary>
        public IReadOnlyList<IAbaViewModelBase> Abas { get { return new List<IAbaViewModelBase>(_abas); } }

        public void AdicionarAba(IAbaViewModelBase abaViewModel)
        {
            // An argument for which HelperObject.IsNull returns true is skipped instead of stored.
            if (!HelperObject.IsNull(abaViewModel))
            {
                _abas.Add(abaViewModel);
            }
        }

        public abstract TipoProdutoServico Tipo { get; }

        public virtual void Dispose()
        {
            _abas.Clear();
            _abas = null;
        }
    }
}
