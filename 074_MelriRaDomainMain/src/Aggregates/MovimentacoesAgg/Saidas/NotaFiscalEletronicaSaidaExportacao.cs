/*
 * Models the export variant of the outgoing electronic invoice, adding the state of exit, the
 * place of embarkation and the place of dispatch, and always reporting its destination as an
 * operation abroad. These three values are written into the movement factory after the base class
 * has filled in its own data, so every factory started from this invoice carries them.
 */
using MongoDB.Bson;

using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresLocalDestinoOperacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
  public class NotaFiscalEletronicaSaidaExportacao : NotaFiscalEletronicaSaida
  {
    #region Construtores

    public NotaFiscalEletronicaSaidaExportacao()
    {

    }

    #endregion
    #region Propriedades

    /// <summary>
    /// No code here assigns these three properties. Their setters are protected, so only this class
    /// or a subclass can set them through normal access, and until then they hold their defaults.
    /// </summary>
    public virtual UF UfSaidaPais { get; protected set; }
    public virtual string LocalEmbarque { get; protected set; }
    public virtual string LocalDespacho { get; protected set; }
    /// <summary>
    /// Built anew on each read instead of stored, so it is always an OperacaoExterior whatever
    /// other data the invoice holds.
    /// </summary>
    public override IndicadorLocalDestinoOperacao IndicadorLocalDestinoOperacao => new OperacaoExterior();

    #endregion

    #region Factory

    /// <summary>
    /// The base chain runs first, and the three setters are then applied to the factory it returns,
    /// passing the current property values as they are.
    /// </summary>
    protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
    {
      return base.IniciarFactory(nomeUsuario)
        .SetarUfSaidaPais(UfSaidaPais)
        .SetarLocalEmbarque(LocalEmbarque)
        .SetarLocalDespacho(LocalDespacho);
    }

    #endregion
  }
}
