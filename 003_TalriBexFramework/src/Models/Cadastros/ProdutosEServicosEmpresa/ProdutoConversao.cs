/*
 * Holds one product's conversion data, filled through Setar methods, with the wrapped parts
 * starting as null objects until set. The ClassificacaoProduto given to the constructor decides
 * which parts the Verifica...Obrigatorio flags report as required: medication, GLP, fuel or
 * composition. ValidarProdutoConversao runs after the setters. If the classification asks for a
 * medication or composition that fails its own validation, it switches the classification to
 * normal and restores that part's null object.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa
{
    public class ProdutoConversao
    {
        //Produto
        public int Id { get; private set; }
        /// <summary>
        /// Get-only, but ValidarMedicamento and ValidarComposicao mutate the referenced
        /// ClassificacaoProduto, so the caller's instance sees those changes.
        /// </summary>
        public ClassificacaoProduto TipoProdutoConversao  { get; }
        public string CodigoBarra { get; private set; }
        public byte[] Imagem { get; private set; }
        public decimal PesoBruto { get; private set; }
        public decimal PesoLiquido { get; private set; }
        public bool Pesavel { get; private set; }
        public IntervaloValidade IntervaloValidade { get; private set; } = new IntervaloValidadeNull();
        public Marca Marca { get; private set; } = new MarcaNull();
        public Glp Glp { get; private set; } = new GlpNull();
        public Combustivel Combustivel { get; private set; } = new CombustivelNull();
        public Medicamento Medicamento { get; private set; } = new MedicamentoNull();
        /// <summary>
        /// Unlike the other parts this has a public setter, so it can be replaced without
        /// SetarComposicao's filtering.
        /// </summary>
        public Composicao Composicao { get; set; } = new ComposicaoNull();

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public ProdutoConversao(ClassificacaoProduto tipoProdutoConversao)
        {
            TipoProdutoConversao = tipoProdutoConversao;
        }

        public void SetarId(int id)
        {
            Id = id;
        }

        public void SetarCodigoBarra(string codigoBarra)
        {
            CodigoBarra = codigoBarra.RemoverEspacosEmBranco();
        }

        public void SetarImagem(byte[] imagem)
        {
            Imagem = imagem.ValidarByte();
        }

        public void SetarPesoBruto(decimal pesoBruto)
        {
            PesoBruto = pesoBruto;
        }

        public void SetarPesoLiquido(decimal pesoLiquido)
        {
            PesoLiquido = pesoLiquido;
        }

        public void SetarPesavel(bool pesavel)
        {
            Pesavel = pesavel;
        }

        public void SetarValidade(bool mesValidade, int? tempoValidade)
        {
            IntervaloValidade = new IntervaloValidade(mesValidade, tempoValidade);
        }

        public void SetarIdMarca(int idMarca)
        {
            // Ids of zero or below keep MarcaNull. Otherwise the brand comes from
            // InformacaoPropriedade.Marcas, and SingleOrDefault throws if that id yields more than
            // one entry.
            if (idMarca > 0)
                Marca = new Marca(InformacaoPropriedade.Marcas[idMarca].SingleOrDefault());
        }

        public bool VerificaMedicamentoObrigatorio => TipoProdutoConversao.Medicamento;

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public void SetarMedicamento(string registroMinisterioDaSaude, string formula, string codigoAbcFarma, decimal precoUnitarioApresentacao, decimal qtdUnidadeFarmacotecnica, string laboratorio, string principioAtivo,
                              string usoProlongado, string tipoMedicamento, string classeTerapeutica, string unidadeMedida, string unidadeFarmacotecnica, string denominacaoComumBrasileiraAnvisa)
        {
            // StringToEnum converts each of the five text codes to its enum before they reach the
            // Medicamento constructor; the other values pass through unchanged.
            Medicamento = new Medicamento(registroMinisterioDaSaude, formula, codigoAbcFarma, precoUnitarioApresentacao, qtdUnidadeFarmacotecnica, laboratorio, principioAtivo,
                              usoProlongado.StringToEnum<UsoProlongado>(), tipoMedicamento.StringToEnum<TipoMedicamento>(), classeTerapeutica.StringToEnum<ClasseTerapeutica>(), unidadeMedida.StringToEnum<UnidadeMedidaMedicamento>(),
                              unidadeFarmacotecnica.StringToEnum<UnidadeFarmacotecnica>(), denominacaoComumBrasileiraAnvisa);
        }

        public bool VerificaGlpObrigatorio => TipoProdutoConversao.Glp;

        public void SetarGlp(decimal percentual)
        {
            Glp = new Glp(percentual);
        }

        public bool VerificaCombustivelObrigatorio => TipoProdutoConversao.Combustivel;

        public void SetarCombustivel(string codigoAnp)
        {
            Combustivel = new Combustivel(codigoAnp);
        }

        public bool VerificaComposicaoObrigatorio => TipoProdutoConversao.Composicao;

        public void SetarComposicao(IEnumerable<dynamic> componentes)
        {
            // Components are dynamic, so the (int) and (decimal) casts bind at runtime and throw
            // if IdProduto or Quantidade can't convert. Components whose IdProduto has no entry in
            // InformacaoPropriedade.ProdutosServicosEmpresa are dropped. Because Where/Select are
            // deferred, this runs when the sequence is enumerated.
            Composicao = new Composicao(componentes.Where(componente => InformacaoPropriedade.ProdutosServicosEmpresa[(int)componente.IdProduto].Any())
                .Select(componente => new Componente((int)componente.IdProduto, (decimal)componente.Quantidade)));
        }

        public void ValidarProdutoConversao()
        {
            ValidarMedicamento();
            ValidarComposicao();
        }

        private void ValidarMedicamento()
        {
            if (!TipoProdutoConversao.Medicamento)
                return;

            if (Medicamento.ValidarMedicamento())
                return;

            // An invalid medication downgrades the product to normal and drops the medication
            // flag, and the part returns to MedicamentoNull.
            TipoProdutoConversao.SetarClassificacaoNormal(true);
            TipoProdutoConversao.SetarClassificacaoMedicamento(false);

            Medicamento = new MedicamentoNull();
        }

        private void ValidarComposicao()
        {
            if (!TipoProdutoConversao.Composicao)
                return;

            if (Composicao.ValidarComposicao())
                return;

            // This is the same downgrade as for medication: the product becomes normal, the
            // composition flag is cleared, and Composicao reverts to ComposicaoNull.
            TipoProdutoConversao.SetarClassificacaoNormal(true);
            TipoProdutoConversao.SetarClassificacaoComposicao(false);

            Composicao = new ComposicaoNull();
        }
    }
}
