/*
 * Lets the user choose which products go to an IMendes consultation and with which settings.
 * ProjectedAsViewModel preloads the settings from the IMendes data of the logged-in company's
 * emitente record. RetornarItensSelecionados later reads the rows selected in the grid named by
 * NomeGridControl and packs them with those settings into a ConsultaIMendesDto. The product list
 * given to the constructor goes to the base, and Dto is used only when the user chooses to consult
 * every product.
 */
using DevExpress.Xpf.Grid;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class SelecaoProdutoIMendesViewModel : ViewModelDtoBase<IEnumerable<ConsultaProdutoIMendesDto>>
    {
        public SelecaoProdutoIMendesViewModel()
        {
        }

        public SelecaoProdutoIMendesViewModel(IEnumerable<ConsultaProdutoIMendesDto> produtos)
            : base(produtos)
        {
        }

        public Lista<KeyValuePair<string, FinalidadeMercadoria>> FinalidadeMercadoria
        {
            get { return GetProperty(() => FinalidadeMercadoria); }
            set { SetProperty(() => FinalidadeMercadoria, value); }
        }

        public bool ProduzidaZonaFrancaManaus
        {
            get { return GetProperty(() => ProduzidaZonaFrancaManaus); }
            set { SetProperty(() => ProduzidaZonaFrancaManaus, value); }
        }

        public string Cnae
        {
            get { return GetProperty(() => Cnae); }
            set { SetProperty(() => Cnae, value); }
        }

        public bool SanearProdutosSemCodigoBarras
        {
            get { return GetProperty(() => SanearProdutosSemCodigoBarras); }
            set { SetProperty(() => SanearProdutosSemCodigoBarras, value); }
        }

        /// <summary>
        /// Must run before RetornarItensSelecionados, which reads
        /// FinalidadeMercadoria.ItemSelecionado. It makes one service call for the person record of
        /// DadosSistema.EmpresaLogada and copies that emitente's IMendes defaults into the four
        /// editable properties.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            var emitente = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service =>
                service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

            FinalidadeMercadoria = new Lista<KeyValuePair<string, FinalidadeMercadoria>>();
            FinalidadeMercadoria.Adicionar(HelperEnum.ObterParDeValores<FinalidadeMercadoria>());
            // Preselects the entry whose enum value matches the emitente's stored finalidade,
            // comparing the two as integers.
            FinalidadeMercadoria.Posicionar(x => (int) x.Value == (int) emitente.Juridica.Emitente.IMendes.FinalidadeMercadoria);

            ProduzidaZonaFrancaManaus = emitente.Juridica.Emitente.IMendes.ProduzidaZonaFrancaManaus;
            Cnae = emitente.Juridica.Emitente.IMendes.Cnae;
            SanearProdutosSemCodigoBarras = emitente.Juridica.Emitente.IMendes.SanearProdutosSemCodigoBarras;
        }

        /// <summary>
        /// Always reports valid; none of the settings are checked here.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }

        public ConsultaIMendesDto RetornarItensSelecionados(object obj)
        {
            // OfType drops any selected item that is not a ConsultaProdutoIMendesDto. The query is
            // lazy, so it is enumerated by the Any check and again by whoever reads Produtos.
            var produtosSelecionados = ObterGrid(obj as FrameworkElement).SelectedItems
                .OfType<ConsultaProdutoIMendesDto>();

            var consultarIMendes = new ConsultaIMendesDto
            {
                FinalidadeMercadoria = FinalidadeMercadoria.ItemSelecionado.Value,
                ProduzidaZonaFrancaManaus = ProduzidaZonaFrancaManaus,
                Cnae = Cnae.ToStringEmptyWhenNull(),
                Produtos = produtosSelecionados,
                SanearProdutosSemCodigoBarras = SanearProdutosSemCodigoBarras,
            };

            if (produtosSelecionados.Any())
            {
                return consultarIMendes;
            }

            // With nothing selected, Yes sends every product in Dto with the same settings. Any
            // other answer falls through and returns the DTO whose Produtos is the empty
            // selection.
            if (DialogoFactory.MostrarDialogoSimNao("Consultar todos os produtos?", horizontalAlignment: HorizontalAlignment.Center) ==
                MessageBoxResult.Yes)
            {
                return new ConsultaIMendesDto
                {
                    FinalidadeMercadoria = FinalidadeMercadoria.ItemSelecionado.Value,
                    ProduzidaZonaFrancaManaus = ProduzidaZonaFrancaManaus,
                    Cnae = Cnae,
                    Produtos = Dto,
                    SanearProdutosSemCodigoBarras = SanearProdutosSemCodigoBarras,
                };
            }

            return consultarIMendes;
        }

        #region Private

        public string NomeGridControl
        {
            get { return "SelecaoProduto"; }
        }

        /// <summary>
        /// A missing grid throws here instead of returning null, so a view without the grid named
        /// by NomeGridControl makes RetornarItensSelecionados fail.
        /// </summary>
        private GridControl ObterGrid(FrameworkElement view)
        {
            var visitor =
                new FrameworkElementVisitor<GridControl>(NomeGridControl);
            MelriRa.Infrastructure.Crosscutting.Visitor.Visitor.Visit(view, visitor);
            if (HelperObject.IsNull(visitor.Property))
            {
                throw new Exception(string.Format("{0} não encontrado", NomeGridControl));
            }
            return visitor.Property;
        }

        #endregion
    }
}
