/*
 * Holds the data for one item row of a report: the movement and party fields, product identifiers,
 * quantities and money values, and stock detail split into serials, grid entries and lots. Callers
 * fill the plain properties and Estoque, then call ProcessarEstoque. That method walks Estoque and
 * appends converted entries to Seriais, Grades and Lotes through the private Obter helpers.
 * AgruparEstoque then sums Grades by Linha and Coluna into GradesGroup, so it must run after
 * ProcessarEstoque to see those grades. Both methods return the same instance, so the calls can be
 * chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemMovimentadoDto
    {
        /// <summary>
        /// Every string and collection property follows this pattern. The backing field starts
        /// non-null, and the setter throws ArgumentNullException on null. No other code in this
        /// class assigns the field, so the getter's InvalidOperationException cannot be reached
        /// through the class's own code.
        /// </summary>
        private string tipoMovimentacao = string.Empty;
        public string TipoMovimentacao 
        {
            get { return tipoMovimentacao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::TipoMovimentacao()' is null."); }
            set { tipoMovimentacao = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::TipoMovimentacao()' to null."); }
        }

        /// <summary>
        /// DataHora defaults to DateTime.MinValue rather than being left to chance. MesEmissao
        /// formats this value, so a row whose DataHora was never set still yields month text, for
        /// year 0001.
        /// </summary>
        public DateTime DataHora { get; set; } = DateTime.MinValue;
        public DateTime DataHoraSaida { get; set; } = DateTime.MinValue;
        private string nomePessoa = string.Empty;
        public string NomePessoa
        {
            get { return nomePessoa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::NomePessoa()' is null."); }
            set { nomePessoa = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::NomePessoa()' to null."); }
        }

        private string cpfCnpjPessoa = string.Empty;
        public string CpfCnpjPessoa
        {
            get { return cpfCnpjPessoa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CpfCnpjPessoa()' is null."); }
            set { cpfCnpjPessoa = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CpfCnpjPessoa()' to null."); }
        }

        private string municipioPessoa = string.Empty;
        public string MunicipioPessoa
        {
            get { return municipioPessoa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::MunicipioPessoa()' is null."); }
            set { municipioPessoa = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::MunicipioPessoa()' to null."); }
        }

        private string ufPessoa = string.Empty;
        public string UfPessoa
        {
            get { return ufPessoa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::UfPessoa()' is null."); }
            set { ufPessoa = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::UfPessoa()' to null."); }
        }

        /// <summary>
        /// Numero is a plain long with no guard, so an unset row reads 0.
        /// </summary>
        public long Numero { get; set; }
        private string empresa = string.Empty;
        public string Empresa
        {
            get { return empresa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Empresa()' is null."); }
            set { empresa = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Empresa()' to null."); }
        }

        private string cnpjEmpresa = string.Empty;
        public string CnpjEmpresa
        {
            get { return cnpjEmpresa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CnpjEmpresa()' is null."); }
            set { cnpjEmpresa = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CnpjEmpresa()' to null."); }
        }

        private string codigoInterno = string.Empty;
        public string CodigoInterno
        {
            get { return codigoInterno ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoInterno()' is null."); }
            set { codigoInterno = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoInterno()' to null."); }
        }

        private string marca = string.Empty;
        public string Marca
        {
            get { return marca ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Marca()' is null."); }
            set { marca = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Marca()' to null."); }
        }

        private string linha = string.Empty;
        public string Linha
        {
            get { return linha ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Linha()' is null."); }
            set { linha = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Linha()' to null."); }
        }

        private string codigoFabricante = string.Empty;
        public string CodigoFabricante
        {
            get { return codigoFabricante ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoFabricante()' is null."); }
            set { codigoFabricante = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoFabricante()' to null."); }
        }

        private string produtoServicoEmpresaReferencia = string.Empty;
        public string ProdutoServicoEmpresaReferencia
        {
            get { return produtoServicoEmpresaReferencia ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::ProdutoServicoEmpresaReferencia()' is null."); }
            set { produtoServicoEmpresaReferencia = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::ProdutoServicoEmpresaReferencia()' to null."); }
        }

        private string subgrupo = string.Empty;
        public string Subgrupo
        {
            get { return subgrupo ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Subgrupo()' is null."); }
            set { subgrupo = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Subgrupo()' to null."); }
        }

        private string codigoBarras = string.Empty;
        public string CodigoBarras
        {
            get { return codigoBarras ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoBarras()' is null."); }
            set { codigoBarras = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoBarras()' to null."); }
        }

        private string codigoFornecedor = string.Empty;
        public string CodigoFornecedor
        {
            get { return codigoFornecedor ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoFornecedor()' is null."); }
            set { codigoFornecedor = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoFornecedor()' to null."); }
        }

        /// <summary>
        /// MesEmissao is recomputed on every read. It formats DataHora with the "MMMM yyyy" pattern
        /// under the current culture, so the month name depends on the thread culture, and then
        /// passes the text to HelperString.PrimeiraLetraMaiuscula. If that helper returns null,
        /// reading the property throws InvalidOperationException instead of yielding null.
        /// </summary>
        public string MesEmissao => HelperString.PrimeiraLetraMaiuscula(DataHora.ToString("MMMM yyyy")) ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::MesEmissao()' is null.");
        private string codigoNcmNbs = string.Empty;
        public string CodigoNcmNbs
        {
            get { return codigoNcmNbs ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoNcmNbs()' is null."); }
            set { codigoNcmNbs = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoNcmNbs()' to null."); }
        }

        private string codigoEspecificadorSubstituicaoTributaria = string.Empty;
        public string CodigoEspecificadorSubstituicaoTributaria
        {
            get { return codigoEspecificadorSubstituicaoTributaria ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoEspecificadorSubstituicaoTributaria()' is null."); }
            set { codigoEspecificadorSubstituicaoTributaria = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::CodigoEspecificadorSubstituicaoTributaria()' to null."); }
        }

        public int Cfop { get; set; }
        private string descricao = string.Empty;
        public string Descricao
        {
            get { return descricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Descricao()' is null."); }
            set { descricao = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Descricao()' to null."); }
        }

        /// <summary>
        /// Quantidade is the multiplier in PercentualDesconto and the divisor in UnitarioLiquido,
        /// so a zero here affects both derived values differently.
        /// </summary>
        public decimal Quantidade { get; set; }
        public decimal QuantidadeMovimentacoes { get; set; }
        public decimal Preco { get; set; }
        public decimal PrecoBruto { get; set; }
        public decimal Desconto { get; set; }
        /// <summary>
        /// This flag picks the unit price used as the base in PercentualDesconto: Preco when true,
        /// PrecoBruto when false.
        /// </summary>
        public bool AgruparPorValorUnitario { get; set; }
        /// <summary>
        /// PercentualDesconto expresses Desconto as a percentage of Quantidade times the chosen
        /// unit price. For example, Desconto 5, Quantidade 2 and Preco 25 give 500 / 50 = 10. When
        /// the product is zero, the divisor falls back to 1, so the result becomes Desconto * 100
        /// instead of throwing. With Desconto 5 and Quantidade 0, that gives 500.
        /// </summary>
        public decimal PercentualDesconto => AgruparPorValorUnitario
            ? (Desconto * 100) / ((Quantidade * Preco) == 0 ? 1 : (Quantidade * Preco))
            : (Desconto * 100) / ((Quantidade * PrecoBruto) == 0 ? 1 : (Quantidade * PrecoBruto));

        public decimal OutrasDespesas { get; set; }
        /// <summary>
        /// UnitarioLiquido divides Total by Quantidade, so the two must describe the same amount of
        /// goods.
        /// </summary>
        public decimal Total { get; set; }
        private string segmentacao = string.Empty;
        public string Segmentacao
        {
            get { return segmentacao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Segmentacao()' is null."); }
            set { segmentacao = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Segmentacao()' to null."); }
        }

        public decimal Saldo { get; set; }
        /// <summary>
        /// Estoque starts as an empty sequence. The element type EstoqueDtoNull is accepted through
        /// IEnumerable covariance. While nothing is assigned, ProcessarEstoque has nothing to walk
        /// and leaves Seriais, Grades and Lotes unchanged.
        /// </summary>
        private IEnumerable<EstoqueDto> estoque = Enumerable.Empty<EstoqueDtoNull>();
        public IEnumerable<EstoqueDto> Estoque
        {
            get { return estoque ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Estoque()' is null."); }
            set { estoque = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Estoque()' to null."); }
        }

        /// <summary>
        /// Seriais is filled by appending in ProcessarEstoque. It is never cleared there, so a
        /// second call adds the same serials again.
        /// </summary>
        private List<ItemMovimentadoSerialDto> seriais = new List<ItemMovimentadoSerialDto>();
        public List<ItemMovimentadoSerialDto> Seriais
        {
            get { return seriais ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoSerialDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Seriais()' is null."); }
            set { seriais = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoSerialDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Seriais()' to null."); }
        }

        /// <summary>
        /// Grades holds one entry per grid position with positive stock, taken from EstoqueGradeDto
        /// elements. The same Linha and Coluna pair may appear several times until AgruparEstoque
        /// merges them into GradesGroup.
        /// </summary>
        private List<ItemMovimentadoGradeDto> grades = new List<ItemMovimentadoGradeDto>();
        public List<ItemMovimentadoGradeDto> Grades
        {
            get { return grades ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoGradeDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Grades()' is null."); }
            set { grades = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoGradeDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Grades()' to null."); }
        }

        /// <summary>
        /// GradesGroup is replaced wholesale by AgruparEstoque rather than appended to. It holds at
        /// most one entry per distinct Linha and Coluna pair, and those entries carry no Seriais.
        /// </summary>
        private List<ItemMovimentadoGradeDto> gradesGroup = new List<ItemMovimentadoGradeDto>();
        public List<ItemMovimentadoGradeDto> GradesGroup
        {
            get { return gradesGroup ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoGradeDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::GradesGroup()' is null."); }
            set { gradesGroup = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoGradeDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::GradesGroup()' to null."); }
        }

        /// <summary>
        /// Lotes is appended by ProcessarEstoque in the same way as Seriais. Each lot entry carries
        /// its own nested serials and grades.
        /// </summary>
        private List<ItemMovimentadoLoteDto> lotes = new List<ItemMovimentadoLoteDto>();
        public List<ItemMovimentadoLoteDto> Lotes
        {
            get { return lotes ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoLoteDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Lotes()' is null."); }
            set { lotes = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.List`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoLoteDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Lotes()' to null."); }
        }

        /// <summary>
        /// Componentes and Abastecimentos start empty and are only read or replaced through their
        /// properties. No method in this class touches them.
        /// </summary>
        private IEnumerable<ComponenteVendidoDto> componentes = Enumerable.Empty<ComponenteVendidoDto>();
        public IEnumerable<ComponenteVendidoDto> Componentes
        {
            get { return componentes ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ComponenteVendidoDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Componentes()' is null."); }
            set { componentes = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ComponenteVendidoDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Componentes()' to null."); }
        }

        private IEnumerable<AbastecimentoVendidoDto> abastecimentos = Enumerable.Empty<AbastecimentoVendidoDto>();
        public IEnumerable<AbastecimentoVendidoDto> Abastecimentos
        {
            get { return abastecimentos ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.AbastecimentoVendidoDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Abastecimentos()' is null."); }
            set { abastecimentos = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.AbastecimentoVendidoDto> MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::Abastecimentos()' to null."); }
        }

        /// <summary>
        /// UnitarioLiquido is recomputed on every read. It passes Total / Quantidade and the value
        /// 3 to HelperDecimal.Arredondar. For example, Total 10 and Quantidade 4 pass 2.5.
        /// Quantidade must be nonzero, because decimal division by zero throws
        /// DivideByZeroException before the helper is called.
        /// </summary>
        public decimal UnitarioLiquido => HelperDecimal.Arredondar(Total / Quantidade, 3);

        /// <summary>
        /// ProcessarEstoque converts each element of Estoque by its runtime type and appends the
        /// results to Seriais, Grades or Lotes. It returns the same instance so AgruparEstoque can
        /// be chained after it.
        /// </summary>
        public ItemMovimentadoDto ProcessarEstoque()
        {
            // The loop enumerates Estoque once. If the assigned sequence is lazy, any query behind
            // it runs here.
            foreach (EstoqueDto estoque in Estoque)
            {
                // The three type checks are separate ifs, not else-ifs. An element that is an
                // instance of more than one of these types therefore feeds every matching list. An
                // element matching none of them is skipped silently.
                if (estoque is EstoqueSerialDto)
                    Seriais.AddRange(ObterSeriais(estoque as EstoqueSerialDto));

                if (estoque is EstoqueGradeDto)
                    Grades.AddRange(ObterGrades(estoque as EstoqueGradeDto));

                if (estoque is EstoqueLoteDto)
                    Lotes.AddRange(ObterLotes(estoque as EstoqueLoteDto));
            }

            // The null-coalescing throw can never fire here, because `this` is never null inside
            // an instance method.
            return this ?? throw new InvalidOperationException("[NullGuard] Return value of method 'MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::ProcessarEstoque()' is null.");
        }

        /// <summary>
        /// ObterSeriais maps each entry of the serial stock to a new ItemMovimentadoSerialDto whose
        /// Serial is that entry's Codigo. The result is materialized through
        /// HelperIEnumerable.ToListEmptyWhenNull. Callers pass the result of an `as` cast, which is
        /// null when the stock is not serial stock. In that case the HelperObject.IsNull check
        /// returns an empty sequence instead of dereferencing null.
        /// </summary>
        private IEnumerable<ItemMovimentadoSerialDto> ObterSeriais(EstoqueSerialDto dtoSerial)
        {
            return !HelperObject.IsNull(dtoSerial)
                ? HelperIEnumerable.ToListEmptyWhenNull(dtoSerial.Seriais.Select(s => new ItemMovimentadoSerialDto {Serial = s.Codigo}))
                : Enumerable.Empty<ItemMovimentadoSerialDto>();
        }

        /// <summary>
        /// ObterGrades keeps only grid entries whose own stock Quantidade is greater than zero, so
        /// zero and negative cells are dropped. It then converts each kept entry with ObterGrade
        /// and copies the results into a list at once. A null argument yields an empty sequence, as
        /// in ObterSeriais.
        /// </summary>
        private IEnumerable<ItemMovimentadoGradeDto> ObterGrades(EstoqueGradeDto dtoGrade)
        {
            return !HelperObject.IsNull(dtoGrade)
                ? dtoGrade.Grades.Where(g => g.Estoque.Quantidade > 0).Select(ObterGrade).ToList()
                : Enumerable.Empty<ItemMovimentadoGradeDto>();
        }

        /// <summary>
        /// ObterLotes applies the same positive-quantity filter to lots and converts each kept lot
        /// with ObterLote.
        /// </summary>
        private IEnumerable<ItemMovimentadoLoteDto> ObterLotes(EstoqueLoteDto dtoLote)
        {
            // Unlike ObterGrades, ObterLotes does not call ToList, so the query stays lazy.
            // ProcessarEstoque's Lotes.AddRange enumerates it immediately, so the lot conversion
            // happens inside that call.
            return !HelperObject.IsNull(dtoLote) ? dtoLote.Lotes.Where(l => l.Estoque.Quantidade > 0).Select(ObterLote) : Enumerable.Empty<ItemMovimentadoLoteDto>();
        }

        /// <summary>
        /// ObterGrade builds one grid entry from a GradeDto. It copies the descriptions of Linha
        /// and Coluna, copies the stock quantity, and converts the serials when that cell's stock
        /// is serial stock.
        /// </summary>
        private ItemMovimentadoGradeDto ObterGrade(GradeDto dtoGrade)
        {
            // The `as` cast yields null when the cell's stock is not an EstoqueSerialDto.
            // ObterSeriais turns that null into an empty Seriais sequence.
            EstoqueSerialDto dtoSerial = dtoGrade.Estoque as EstoqueSerialDto;

            return new ItemMovimentadoGradeDto
            {
                Linha = dtoGrade.Linha.Descricao,
                Coluna = dtoGrade.Coluna.Descricao,
                Quantidade = dtoGrade.Estoque.Quantidade,
                Seriais = ObterSeriais(dtoSerial)
            };
        }

        /// <summary>
        /// ObterLote copies a lot's quantity, Numero and DataValidade. It then tries both nested
        /// shapes on the lot's stock: serials through ObterSeriais and grid entries through
        /// ObterGrades.
        /// </summary>
        private ItemMovimentadoLoteDto ObterLote(LoteDto dtoLote)
        {
            // Either nested cast may yield null, leaving that collection empty. Nested grades go
            // through ObterGrades, so cells with non-positive quantity are also dropped inside a
            // lot.
            return new ItemMovimentadoLoteDto
            {
                Quantidade = dtoLote.Estoque.Quantidade,
                Lote = dtoLote.Numero,
                Validade = dtoLote.DataValidade,
                Seriais = ObterSeriais(dtoLote.Estoque as EstoqueSerialDto),
                Grades = ObterGrades(dtoLote.Estoque as EstoqueGradeDto)
            };
        }

        /// <summary>
        /// AgruparEstoque reads only Grades. Calling it before ProcessarEstoque therefore groups
        /// whatever Grades already holds, which is empty on a fresh instance.
        /// </summary>
        public ItemMovimentadoDto AgruparEstoque()
        {
            // Grades are grouped by an anonymous key of Linha and Coluna, compared by value
            // through ordinal string equality, and their Quantidade values are summed. For
            // example, (P, Azul, 2), (P, Azul, 3) and (M, Azul, 1) become (P, Azul, 5) and (M,
            // Azul, 1). Seriais of the merged entries are not carried into the groups.
            GradesGroup = HelperIEnumerable.ToListEmptyWhenNull(Grades.GroupBy(m => new {m.Linha, m.Coluna}).Select(arg => new ItemMovimentadoGradeDto
            {
                Linha = arg.Key.Linha,
                Coluna = arg.Key.Coluna,
                Quantidade = arg.Sum(x => x.Quantidade)
            }));

            // The method returns the same instance so the caller can keep chaining or read
            // GradesGroup directly. The throw branch cannot fire, since `this` is never null.
            return this ?? throw new InvalidOperationException("[NullGuard] Return value of method 'MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto::AgruparEstoque()' is null.");
        }
    }
}
