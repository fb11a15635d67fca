/*
 * Empty-object version of InformacaoOticaDto. Every overridden getter returns a fixed default, so
 * code that reads an absent optical record gets MinValue dates, empty strings and empty nested
 * objects instead of null. Nested members hand back empty-object instances of their declared
 * types. Only getters are overridden, so if the base type has setters, values assigned through
 * them are not returned here.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
  public class InformacaoOticaDtoNull : InformacaoOticaDto
  {
    public override System.DateTime DataEmissao => System.DateTime.MinValue;

    public override System.DateTime DataEntrada => System.DateTime.MinValue;

    public override string DescricaoLenteEsquerda => string.Empty;

    public override string ProdutoServicoEmpresaReferenciaLenteEsquerda => string.Empty;

    public override string DescricaoLenteDireita => string.Empty;

    public override string ProdutoServicoEmpresaReferenciaLenteDireita => string.Empty;

    /// <summary>
    /// Each read creates a new InformacaoOticaPertoDtoNull, so two reads never return the same
    /// instance and a reference comparison between them is false. The same holds for the other
    /// nested members below.
    /// </summary>
    public override InformacaoOticaPertoDto InformacaoOticaPertoEsquerdo => (InformacaoOticaPertoDto) new InformacaoOticaPertoDtoNull();

    public override InformacaoOticaPertoDto InformacaoOticaPertoDireito => (InformacaoOticaPertoDto) new InformacaoOticaPertoDtoNull();

    public override InformacaoOticaLongeDto InformacaoOticaLongeEsquerdo => (InformacaoOticaLongeDto) new InformacaoOticaLongeDtoNull();

    public override InformacaoOticaLongeDto InformacaoOticaLongeDireito => (InformacaoOticaLongeDto) new InformacaoOticaLongeDtoNull();

    public override ArmacaoOticaDto Armacao => (ArmacaoOticaDto) new ArmacaoOticaDtoNull();

    public override string Laboratorio => string.Empty;

    public override string ArmacaoDescricao => string.Empty;

    public override string ProdutoServicoEmpresaReferenciaArmacao => string.Empty;

    public override string ObservacaoPerto => string.Empty;

    public override string ObservacaoLonge => string.Empty;

    public override string ObjetoLenteEsquerdaDescricao => string.Empty;

    public override string ObjetoLenteEsquerdaReferencia => string.Empty;

    public override string ObjetoLenteDireitaDescricao => string.Empty;

    public override string ObjetoLenteDireitaReferencia => string.Empty;

    public override string ObjetoArmacaoDescricao => string.Empty;

    public override string ObjetoArmacaoReferencia => string.Empty;

    public override string TiposTratamento => string.Empty;

    /// <summary>
    /// MaterialAro and FormatoAro likewise return new empty-object instances from their own
    /// namespaces, cast to the base DTO type the property declares.
    /// </summary>
    public override MelriRa.Application.Main.Dto.Cadastros.MateriaisAro.MaterialAroDto MaterialAro => (MelriRa.Application.Main.Dto.Cadastros.MateriaisAro.MaterialAroDto) new MelriRa.Application.Main.Dto.Cadastros.MateriaisAro.MaterialAroDtoNull();

    public override MelriRa.Application.Main.Dto.Cadastros.FormatosAro.FormatoAroDto FormatoAro => (MelriRa.Application.Main.Dto.Cadastros.FormatosAro.FormatoAroDto) new MelriRa.Application.Main.Dto.Cadastros.FormatosAro.FormatoAroDtoNull();

    public override string PrescritorReferencia => string.Empty;

    public override string PrescritorNome => string.Empty;

    public override string PrescritorCbo => string.Empty;

    public override string PessoaNome => string.Empty;

    public override string PessoaEndereco => string.Empty;

    public override string NumeroDavOsGerado => string.Empty;

    public override string DavOsGeradoReferencia => string.Empty;
  }
}
