/*
 * Declares four quick-change field types for person records, each tied to one member of
 * OpcaoCampoAlteracaoRapida. Each passes that member's int value as its id and, as its label, the
 * text HelperEnum.RetornarDescricao returns for the same member. The seller field is the only one
 * with behaviour of its own: it opens the PessoaListaView selection and writes the chosen person
 * back into itself. The other three only choose a base class: void, decimal or boolean.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Windows;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas;

public class CampoVendedor(
) : CampoEntity(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Vendedor,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Vendedor),
    isObrigatorio: false
)
{
    #region Atributos

    /// <summary>
    /// Being expression-bodied, this property builds a new parameter object on every read. The
    /// validation pairs a check on x.Fisica.Vendedor, done through HelperObject.IsNot with
    /// VendedorDtoNull, with the message and the alignment to use.
    /// </summary>
    public override ISelecaoCommandParameter CommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>(
        idViewListaUnity: "PessoaListaView",
        onCompleted: dto =>
        {
            // The selection callback stores the person's ToText as the visible Informacao and the
            // Id as Referencia, so the field keeps both the label and the key.
            Informacao = dto.ToText;
            Referencia = dto.Id;
        },
        validateParameter: new ValidateParameterPessoa<PessoaDto>(
            x => HelperObject.IsNot<VendedorDtoNull>(x.Fisica.Vendedor),
            message: "Selecione uma pessoa do tipo 'Vendedor'!",
            tipoPessoa: TipoPessoaCadastro.Cliente,
            HorizontalAlignment.Center
        ));

    #endregion Atributos
}

/// <summary>
/// Takes no value; it only passes the ZerarCashback option to CampoVoid.
/// </summary>
public class CampoZerarCashback() : CampoVoid(
   id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.ZerarCashback,
   descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.ZerarCashback));

public class CampoLimiteCredito() : CampoDecimal(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.LimiteCredito,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.LimiteCredito));

/// <summary>
/// A boolean field bound to the DeveGerarCashback option.
/// </summary>
public class CampoDeveGerarCashback() : CampoBoolean(
   id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.DeveGerarCashback,
   descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.DeveGerarCashback));
