/*
 * Turnover tab. From a RotatividadeDto it builds the rows shown and printed for a product's stock
 * turnover, each row holding a description, a quantity and a sign that tells whether it adds (+)
 * to or subtracts (-) from the initial quantity. ProjectedAsViewModel copies the model to
 * Rotatividade and then derives Itens from it, so Rotatividade must be set before the rows are
 * built. The report receives this whole view model and is built on a background task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes.Reports;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class RotatividadeViewModel : ViewModelBase<RotatividadeDto>, IViewModelInformacaoAba, IViewModelItemImprimirRelatorio
    {
        /// <summary>
        /// Product whose type decides how the composition quantity is labelled and signed, and
        /// whose text becomes the report subtitle.
        /// </summary>
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;
        public RotatividadeViewModel(RotatividadeDto dto, ProdutoServicoEmpresaDto produtoServicoEmpresaDto) : base(dto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        public RotatividadeDto Rotatividade
        {
            get { return GetProperty(() => Rotatividade); }
            set { SetProperty(() => Rotatividade, value); }
        }

        public IEnumerable<ItemRotatividade> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public bool MostrarValores
        {
            get { return GetProperty(() => MostrarValores); }
            set { SetProperty(() => MostrarValores, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Rotatividade = Model;
            // Order matters here: CriarItensRotatividade reads Rotatividade, which was just
            // assigned.
            Itens = CriarItensRotatividade();
        }

        private IEnumerable<ItemRotatividade> CriarItensRotatividade()
        {
            // The initial quantity is always the first row and has no sign, even when it is zero.
            // Every other row appears only when its quantity is non-zero, or positive for the
            // adjusted ones. Example: initial 10, entries 5, exits 3 and all else zero give three
            // rows: 10 with "", 5 with "+", 3 with "-".
            var itens = new List<ItemRotatividade>
                            {
                                new ItemRotatividade("Quantidade inicial", Rotatividade.QuantidadeInicial, ""),
                            };

            if (Rotatividade.QuantidadeEntrada != 0)
                itens.Add(new ItemRotatividade("Quantidade das entradas", Rotatividade.QuantidadeEntrada, "+"));

            if (Rotatividade.QuantidadeRetornoCombustivel != 0)
                itens.Add(new ItemRotatividade("Quantidade de aferições e cancelamentos", Rotatividade.QuantidadeRetornoCombustivel, "+"));

            // QuantidadeComposicao is read two ways. For a composition product it counts assembled
            // units added; for any other product it counts units consumed as a component. The two
            // type checks exclude each other, so at most one of these rows appears.
            if (Rotatividade.QuantidadeComposicao != 0 && _produtoServicoEmpresaDto.ProdutoServico.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Composicao)
                itens.Add(new ItemRotatividade("Quantidade composições montadas", Rotatividade.QuantidadeComposicao, "+"));

            if (Rotatividade.QuantidadeProduzida != 0)
                itens.Add(new ItemRotatividade("Quantidade produzida", Rotatividade.QuantidadeProduzida, "+"));

            if (Rotatividade.QuantidadeRetornoProducao != 0)
                itens.Add(new ItemRotatividade("Quantidade de retorno de produção", Rotatividade.QuantidadeRetornoProducao, "+"));

            if (Rotatividade.QuantidadeSaida != 0)
                itens.Add(new ItemRotatividade("Quantidade das saídas", Rotatividade.QuantidadeSaida, "-"));

            // For the component case, a negative quantity is shown as its absolute value, so -4
            // becomes 4 and the direction lives only in the "-" of Sinal.
            if (Rotatividade.QuantidadeComposicao != 0 && _produtoServicoEmpresaDto.ProdutoServico.Tipo != MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Composicao)
                itens.Add(new ItemRotatividade("Quantidade componente utilizada em composições", Rotatividade.QuantidadeComposicao < 0 ? Rotatividade.QuantidadeComposicao * -1 : Rotatividade.QuantidadeComposicao, "-"));

            if (Rotatividade.QuantidadeMateriaPrima != 0)
                itens.Add(new ItemRotatividade("Quantidade de matéria-prima utilizada em produções", Rotatividade.QuantidadeMateriaPrima, "-"));

            if (Rotatividade.QuantidadeDesmontada != 0)
                itens.Add(new ItemRotatividade("Quantidade desmontada", Rotatividade.QuantidadeDesmontada, "-"));

            if (Rotatividade.QuantidadeSaidaCombustivel != 0)
                itens.Add(new ItemRotatividade("Quantidade dos abastecimentos", Rotatividade.QuantidadeSaidaCombustivel, "-"));

            if (Rotatividade.QuantidadeReservada != 0)
                itens.Add(new ItemRotatividade("Quantidade reservada", Rotatividade.QuantidadeReservada, "-"));

            if (Rotatividade.QuantidadeReservadaProducao != 0)
                itens.Add(new ItemRotatividade("Quantidade reservada para produção", Rotatividade.QuantidadeReservadaProducao, "-"));

            // Adjustment rows are added only when DadosSistema.IsMEI holds and the quantity is
            // strictly positive. Entry adjustments add and exit adjustments subtract, both under
            // the same description.
            if (DadosSistema.IsMEI && Rotatividade.QuantidadeAjustadaEntrada > 0)
                itens.Add(new ItemRotatividade("Quantidade ajustada", Rotatividade.QuantidadeAjustadaEntrada, "+"));

            if (DadosSistema.IsMEI && Rotatividade.QuantidadeAjustadaSaida > 0)
                itens.Add(new ItemRotatividade("Quantidade ajustada", Rotatividade.QuantidadeAjustadaSaida, "-"));

            return itens;
        }

        public string Titulo
        {
            get { return "Rotatividade"; }
        }

        public string SubTitulo
        {
            get { return "Qtd inicial, entradas e saídas"; }
        }

        public string TituloRelatorio
        {
            get { return Titulo; }
        }

        public string SubTituloRelatorio
        {
            get { return _produtoServicoEmpresaDto.ToText; }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Built on a thread-pool task. The report builder is handed this view model rather
            // than the DTO.
            XtraReport relatorio = await Task.Factory.StartNew(() => Reports.Rotatividade.Criar().ComRotatividadeViewModel(this).Build());
            return relatorio;
        }

        public bool Retrato
        {
            get { return true; }
        }
    }
    /// <summary>
    /// One display row of the turnover breakdown. CriarItensRotatividade sets Sinal to "+", "-", or
    /// "" for the initial quantity.
    /// </summary>
    public class ItemRotatividade
    {
        public ItemRotatividade(string descricao, decimal valor, string sinal)
        {
            Descricao = descricao;
            Valor = valor;
            Sinal = sinal;
        }

        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        public string Sinal { get; set; }
    }
}
