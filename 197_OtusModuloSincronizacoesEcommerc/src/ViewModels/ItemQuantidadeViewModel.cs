/*
 * Represents one product, or one grade column and line of a product, as a row in a list of
 * e-commerce stock quantity sends. Construction fetches the product's stock balance through the
 * shared service channel and caps the proposed quantity at the quantity stored on the sync DTO.
 * Enviar checks that quantity against stock and the negative-stock setting, builds a single order
 * with ObterObjetoPost and posts it through IApiEcommerce. Progress and outcome are reported
 * through Mensagem, Erro and Aviso for binding.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ItemQuantidadeViewModel : BindableBase
    {
        private readonly IApiEcommerce _api;
        private readonly MelriRa.Infrastructure.Crosscutting.Interfaces.IWService _service;
        /// <summary>
        /// Set only by the grade constructor and null otherwise; every read of these two fields
        /// sits behind a Dto.Grades.Any() check.
        /// </summary>
        private readonly GradeProdutoSincronizacaoEcommerceDto _grade;
        private readonly GradeLinhaProdutoSincronizacaoEcommerceDto _linha;

        /// <summary>
        /// Plain-product constructor, and also the first step of the grade constructor. Stock is
        /// loaded here only when the product has no grades, because the grade lookup needs _grade
        /// and _linha, which are not yet assigned at this point.
        /// </summary>
        public ItemQuantidadeViewModel(ProdutoSincronizacaoEcommerceDto dto, IApiEcommerce api)
        {
            _api = api;
            _service = Otus.Infraestrutura.Models.DadosSistema.GetService();

            Dto = dto;
            // Initial status shown until Enviar runs.
            Mensagem = "Pendente";
            Descricao = Dto.ProdutoEmpresaDescricao;
            if (!Dto.Grades.Any())
                ObterQuantidadeEstoque(dto.ProdutoEmpresaReferencia);
        }

        /// <summary>
        /// Runs the plain constructor first, then assigns the column and line so the stock lookup
        /// below can match them. The description becomes product, column and line joined by " - ".
        /// </summary>
        public ItemQuantidadeViewModel(ProdutoSincronizacaoEcommerceDto produto, GradeProdutoSincronizacaoEcommerceDto grade, GradeLinhaProdutoSincronizacaoEcommerceDto linha, IApiEcommerce api) 
            : this(produto, api)
        {
            _grade = grade;
            _linha = linha;

            Descricao = string.Format("{0} - {1} - {2}", produto.ProdutoEmpresaDescricao, grade.Descricao, linha.Descricao);
            ObterQuantidadeEstoque(produto.ProdutoEmpresaReferencia);
        }

        public bool Erro
        {
            get { return GetProperty(() => Erro); }
            set { SetProperty(() => Erro, value); }
        }

        public bool Aviso
        {
            get { return GetProperty(() => Aviso); }
            set { SetProperty(() => Aviso, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public bool PodeInformarQuantidade
        {
            get { return GetProperty(() => PodeInformarQuantidade); }
            set { SetProperty(() => PodeInformarQuantidade, value); }
        }

        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }

        public decimal QuantidadeEstoque
        {
            get { return GetProperty(() => QuantidadeEstoque); }
            set { SetProperty(() => QuantidadeEstoque, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public decimal QuantidadeMaxima
        {
            get { return GetProperty(() => QuantidadeMaxima); }
            set { SetProperty(() => QuantidadeMaxima, value); }
        }

        public ProdutoSincronizacaoEcommerceDto Dto { get; set; }

        /// <summary>
        /// Queries ObterProdutoServicoEmpresaPorId with a single reference and fills
        /// QuantidadeEstoque, QuantidadeMaxima and Quantidade from the first result. Any exception
        /// is caught and discarded, which leaves those properties as they were.
        /// </summary>
        private void ObterQuantidadeEstoque(string produtoEmpresaReferencia)
        {
            try
            {
                var result = _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IProdutoServicoModuleService, IEnumerable<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new[] { produtoEmpresaReferencia }));

                // An empty result returns early without touching the quantities.
                if (!result.Any()) return;

                var item = result.FirstOrDefault();

                var estoque = item.ProdutoEmpresa.Estoque;

                // Without grades the product's overall balance is used. With grades the stock is
                // converted to EstoqueGradeDto, and the entry whose column and line descriptions
                // equal those of _grade and _linha supplies the balance, or 0 when none matches.
                var quantidadeEstoque = !Dto.Grades.Any()
                    ? estoque.QuantidadeSaldo
                    : HelperObject.To<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueGradeDto>(estoque)
                    .Grades.FirstOrDefault(grade => grade.Coluna.Descricao.Equals(_grade.Descricao) && grade.Linha.Descricao.Equals(_linha.Descricao))?.Estoque.QuantidadeSaldo ?? 0;

                // The upper bound comes from the sync DTO: its own Quantidade for a plain product,
                // or the Quantidade of the matching grade line, or 0 when that line is not found.
                var quantidadeMaxima = !Dto.Grades.Any()
                    ? Dto.Quantidade
                    : Dto.Grades.FirstOrDefault(grade => grade.Descricao.Equals(_grade.Descricao))
                    .Linhas.FirstOrDefault(x => x.Descricao.Equals(_linha.Descricao))?.Quantidade ?? 0;

                QuantidadeEstoque = quantidadeEstoque;
                QuantidadeMaxima =  quantidadeMaxima;
                // Proposes the smaller of stock and maximum. Stock 5 with maximum 3 gives 3; stock
                // 2 with maximum 3 gives 2.
                Quantidade = quantidadeEstoque > QuantidadeMaxima ? QuantidadeMaxima : quantidadeEstoque;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sends the current Quantidade. Both flags are reset first so the state of a previous
        /// attempt does not carry over. An exception from building or posting sets Erro and shows
        /// the exception message.
        /// </summary>
        public async Task Enviar()
        {
            Erro = false;
            Aviso = false;

            try
            {
                #region [ Validações ]

                // Exceeding stock blocks the send only when the configuration forbids negative
                // stock; in that case nothing is posted.
                if (Quantidade > QuantidadeEstoque && !Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor)
                {
                    Erro = true;
                    Mensagem = "'Quantidade' informada ultrapassa a 'Quantidade saldo' deste produto";
                    return;
                }
                #endregion

                Mensagem = "Enviando";

                var order = ObterObjetoPost();

                await _api.Post(order);

                Mensagem = "Enviado";

                // Repeats the comparison after a successful post. When negative stock is allowed,
                // the send still stands but is flagged as a warning, for example quantity 8
                // against stock 5.
                if (Quantidade > QuantidadeEstoque && Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor)
                {
                    Aviso = true;
                    Mensagem = "Enviado com advertência: 'Quantidade' informada ultrapassa a 'Quantidade saldo' deste produto";
                }
            }
            catch (Exception ex)
            {
                Erro = true;
                Mensagem = ex.Message;
            }
        }

        /// <summary>
        /// Builds a list holding exactly one order. A graded product gets a grade payload keyed by
        /// the column and product references, with one line carrying the quantity and the line's
        /// reference, description and active flag. Any other product gets a plain quantity payload
        /// keyed by the product reference.
        /// </summary>
        private IEnumerable<ObjectJsonOrder> ObterObjetoPost()
        {
            var result = new List<ObjectJsonOrder>();

            if (Dto.Grades.Any())
            {
                result.Add(EnvioQuantidadeGrade
                    .Criar()
                    .Comid(null)
                    .Comid_sistema(_grade.GradeColunaReferencia)
                    .Comid_sistema_produto(Dto.ProdutoEmpresaReferencia)
                    .Comlinhas(new List<GradeLinhaEcommerce>()
                    {
                        GradeLinhaEcommerce.Criar().ComQuantidade(Quantidade).ComGradeLinhaReferencia(_linha.GradeLinhaReferencia).ComDescricao(_linha.Descricao).ComAtivo(_linha.Ativo)
                    }));
            }
            else
                result.Add(EnvioQuantidade.Criar().Comid_sistema(Dto.ProdutoEmpresaReferencia).Comquantidade(Quantidade));

            return result;
        }
    }
}
